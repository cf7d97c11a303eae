// Reaches the form's private handlers and fields, as the designer's wiring and the timers do.
using System.Reflection;

namespace RadioMixerAutomation.Tests
{
    internal static class Reflect
    {
        /// <summary>
        /// Instance and static, public and non-public together, so both private handlers and static
        /// helpers on the form are found.
        /// </summary>
        public const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// A Type passed as target calls a static method on that type with a null instance; any
        /// other object has an instance method called on it. The first method matching the name and
        /// argument count wins, so overloads with equal counts are not told apart.
        /// </summary>
        public static object Call(this object target, string method, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            var info = type.GetMethods(Flags).First(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                return info.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the handler's own exception with its original stack, so a test sees it
                // instead of TargetInvocationException; the throw after it is never reached.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// A handler as the designer wires it: (sender, EventArgs.Empty).
        /// </summary>
        public static void Fire(this object target, string handler) => target.Call(handler, null, EventArgs.Empty);

        public static T Field<T>(this object target, string name)
        {
            var type = target.GetType();
            // Walks up the base types until one declares the field, because GetField does not
            // return private fields declared on a base class; if no type has it, type becomes null
            // and the loop throws.
            while (type.GetField(name, Flags) == null)
                type = type.BaseType;
            return (T)type.GetField(name, Flags).GetValue(target);
        }

        public static void SetField(this object target, string name, object value)
        {
            // Looks only on the runtime type itself, unlike Field.
            target.GetType().GetField(name, Flags).SetValue(target, value);
        }
    }
}
