using System.Reflection;

using BrariVan.Core.BOM;
using BrariVan.Core.DataAccess;
using BrariVan.Application.Framework.AOM;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	#region Types

	/// <summary>
	/// Defines display application operations for the Library add-in. This class cannot be inherited.
	/// </summary>
	public sealed class LibraryAddIn : ApplicationAddIn
	{
		#region Methods

		/// <summary>
		/// Nothing to release or set up here; the module is created in LoadModules.
		/// </summary>
		protected override void DisposeCore()
		{
		}

		protected override void InitializeCore()
		{
		}

		public override void LoadModules()
		{
			// The module passed in is cast back from AddModule's return, so AddModule must return
			// a LibraryModule or this throws InvalidCastException.
			_libraryModule = (LibraryModule)AddModule(new LibraryModule(this));
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns an instance of the Library module that provides library item 
		/// display application operations.
		/// </summary>
		/// <exception cref="LibraryAddInException">Thrown if the Library addIn failed
		/// to locate the Library Module.</exception>
		public LibraryModule LibraryModule
		{
			get
			{
				// Reads the field once into a local so the null check and the return use the same
				// value.
				var libraryModule = _libraryModule;

				if (libraryModule == null)
				{
					// Thrown whenever LoadModules has not yet run.
					throw new LibraryAddInException(AddInErrorCode.ModuleNotInitialized, "Library");
				}

				return libraryModule;
			}
		}

		/// <summary>
		/// <para>Gets an instance of this add-in (the Library add-in). Please note
		/// that this instance can be null.</para>
		/// </summary>
		public static LibraryAddIn Instance
		{
			get
			{
				// Only a non-null result is cached; while the add-in is not registered under Key,
				// each call looks it up again and returns null.
				if (_instance == null)
				{
					_instance = TDE.AddIns[Key] as LibraryAddIn;
				}

				return _instance;
			}
		}

		/// <summary>
		/// Returns the metaData id of the object that contains the name of the object
		/// </summary>
		public override int NameMetadataId
		{
			get { return NameMetadataIdValue;}
		}

		#endregion

		#region Fields

		/// <summary>
		/// Defines the key to uniquely identify an instance of this add-in in 
		/// <see cref="TDE"/>. This field is constant.
		/// </summary>
		public static readonly string Key = typeof(LibraryAddIn).FullName;

		/// <summary>
		/// Metadata id returned by NameMetadataId.
		/// </summary>
		private const int NameMetadataIdValue = 1365;
		
		private static LibraryAddIn _instance;
		private LibraryModule _libraryModule;

		#endregion
	}

	#endregion
}
