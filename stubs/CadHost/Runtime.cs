// Stand-in for the CAD host program (not a CAD system): the runtime part of the host API the
// Parcels plug-in is written against, with only the members the plug-in uses.
using System;

namespace Teigha.Runtime
{
    /// <summary>Error the host reports (bad id, missing key, erased object, ...).</summary>
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    /// <summary>Marks a method as a command the host can run by its global name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    /// <summary>Names the class that holds an assembly's commands.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class CommandClassAttribute : Attribute
    {
        public CommandClassAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }

    /// <summary>Implemented by the plug-in; the host calls Initialize when it loads the assembly.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}

namespace Teigha.GraphicsInterface
{
    /// <summary>Placeholder: the plug-in imports this namespace but uses none of its types.</summary>
    public static class Placeholder { }
}

namespace Bricscad.Runtime
{
    /// <summary>Placeholder: the plug-in aliases this namespace but uses none of its types.</summary>
    public static class Placeholder { }
}
