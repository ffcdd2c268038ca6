using System;
using System.Runtime.Serialization;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	#region Types

    /// <summary>
    /// Defines the type of exception that should be thrown whenever this add-in fails.
    /// </summary>
    [Serializable]
    public class LibraryAddInException : BrariVan.Framework.ErrorHandling.BaseException
	{
		#region Constructors, Destructor

		/// <summary>
		/// Creates a new instance of the <see cref="LibraryAddInException"/> type.
		/// </summary>
		public LibraryAddInException()
		{
		}

        /// <summary>
        /// Creates a new instance of the <see cref="LibraryAddInException"/> type.
        /// </summary>
        /// <param name="code">Defines the error message associated with this exception.</param>
        /// <param name="parameters">Defines any parameters that are required for the 
        /// default error message associated with <paramref name="code"/>.</param>
        public LibraryAddInException(BrariVan.Framework.ErrorHandling.ErrorCode code, params object[] parameters) 
            : base(code, parameters)
		{
		}

        /// <summary>
        /// Creates a new instance of the <see cref="LibraryAddInException"/> type.
        /// </summary>
        /// <param name="wrappedException">Defines the exception that is being wrapped by 
        /// this exception.</param>
        /// <param name="code">Defines the error message associated with this exception.</param>
        /// <param name="parameters">Defines any parameters that are required for the 
        /// default error message associated with <paramref name="code"/>.</param>
        public LibraryAddInException(Exception wrappedException, BrariVan.Framework.ErrorHandling.ErrorCode code, 
            params object[] parameters) : base(wrappedException, code, parameters)
		{
		}

		/// <summary>
		/// Wraps an exception without an error code of its own.
		/// </summary>
		public LibraryAddInException(Exception wrappedException) : base(wrappedException)
		{
		}

		/// <summary>
		/// Needed so the [Serializable] exception can be rebuilt when deserialized; keeps base
		/// state only, as this type adds no fields.
		/// </summary>
		protected LibraryAddInException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion
	}

	#endregion
}
