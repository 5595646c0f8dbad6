// The ZWCAD stand-in: extension applications, command registration, CAD exceptions, unit conversion.
using System;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZwSoft.ZwCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        Session = 0x200000,
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        internal string GlobalName { get; }
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public CommandMethodAttribute(string globalName, CommandFlags flags) { GlobalName = globalName; }
    }

    /// <summary>An error the CAD API reports; the message is the error status, e.g. eKeyNotFound.</summary>
    public class Exception : System.Exception
    {
        public Exception(string errorStatus) : base(errorStatus) { }
    }

    public static class UnitsConverter
    {
        // Metres per unit, indexed by UnitsValue; 0 stands for undefined.
        static readonly double[] metres = { 0, 0.0254, 0.3048, 1609.344, 0.001, 0.01, 1, 1000, 2.54e-8, 2.54e-5, 0.9144,
            1e-10, 1e-9, 1e-6, 0.1, 10, 100, 1e9, 1.495978707e11, 9.4607304725808e15, 3.0856775814913673e16, 1200.0 / 3937.0 };

        /// <summary>The factor that turns a length in one unit into the other; 1 where either is undefined.</summary>
        public static double GetConversionFactor(UnitsValue from, UnitsValue to)
        {
            if (from == UnitsValue.Undefined || to == UnitsValue.Undefined) return 1;
            return metres[(int)from] / metres[(int)to];
        }
    }
}
