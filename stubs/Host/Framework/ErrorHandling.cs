// Stand-in for the host framework's error handling (BrariVan.Framework.ErrorHandling) and logging
// (BrariVan.Utility.Common.Logging): error codes with default messages, the base exception, a log.
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace BrariVan.Framework.ErrorHandling
{
    /// <summary>Names an error; its default message comes from the DefaultErrorMessage attribute of the field that holds it.</summary>
    public class ErrorCode
    {
        protected ErrorCode(string code) { Code = code; }

        public string Code { get; private set; }

        [DefaultErrorMessage("Invalid argument type: expected {0}, got {1}")]
        public static readonly ErrorCode InvalidArgumentType = new ErrorCode("Framework.001");

        /// <summary>The text of the DefaultErrorMessage attribute on the static field holding this code.</summary>
        public string DefaultMessage
        {
            get
            {
                for (Type type = GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (ReferenceEquals(field.GetValue(null), this))
                        {
                            var attribute = (DefaultErrorMessageAttribute)Attribute.GetCustomAttribute(field, typeof(DefaultErrorMessageAttribute));
                            if (attribute != null) return attribute.Message;
                        }
                    }
                }
                return Code;
            }
        }

        public string FormatMessage(object[] parameters)
        {
            try { return parameters == null || parameters.Length == 0 ? DefaultMessage : string.Format(DefaultMessage, parameters); }
            catch (FormatException) { return DefaultMessage; }
        }

        public override string ToString() { return Code; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DefaultErrorMessageAttribute : Attribute
    {
        public DefaultErrorMessageAttribute(string message) { Message = message; }
        public string Message { get; private set; }
    }

    [Serializable]
    public class BaseException : Exception
    {
        public BaseException() { }
        public BaseException(ErrorCode code, params object[] parameters) : base(code.FormatMessage(parameters)) { Code = code; }
        public BaseException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(code.FormatMessage(parameters), wrappedException) { Code = code; }
        public BaseException(Exception wrappedException) : base(wrappedException.Message, wrappedException) { }
        protected BaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        [NonSerialized] private ErrorCode _code;
        public ErrorCode Code { get { return _code; } private set { _code = value; } }
    }
}

// The host's namespaces below hold nothing the add-in uses; it imports them, so each keeps one type.
namespace BrariVan.Framework.ErrorHandling.Common
{
    public static class ErrorHandlingNamespace { }
}

namespace BrariVan.Utility.Common
{
    public static class UtilityNamespace { }
}

namespace BrariVan.Utility.Common.BOM
{
    public static class UtilityBomNamespace { }
}

namespace BrariVan.Utility.Common.Logging
{
    using System.Diagnostics;

    public static class Log
    {
        public static void Error(Exception exception, string message)
        {
            Trace.WriteLine(message + ": " + exception);
            Console.Error.WriteLine(message + ": " + exception);
        }
    }
}
