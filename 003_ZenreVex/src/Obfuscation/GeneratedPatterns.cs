/*
 * Declares an attribute that only stores settings, three flags and a Feature string. It can be
 * applied more than once to assemblies, types, members, parameters and delegates, and it adds two
 * static helpers that return constants. Warning 1591 (missing XML comment on a visible member) is
 * silenced from here to the matching restore at the end.
 */
#pragma warning disable 1591
namespace Obfuscation {
    /// <summary>
    /// ComVisible(true) exposes the type to COM. AllowMultiple lets one target carry several
    /// instances, and Inherited = false keeps them from passing to derived classes or overriding
    /// members.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.AttributeUsage(global::System.AttributeTargets.Assembly | global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Parameter | global::System.AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
    internal sealed class GeneratedPatternAttribute : global::System.Attribute {
        /// <summary>
        /// The backing fields start as false and null, so a property that is never set reads false
        /// or null.
        /// </summary>
        private bool applyToMembers;
        private bool exclude;
        private bool stripAfterObfuscation;
        private string feature;

        public bool ApplyToMembers {
            // NoInlining on each accessor keeps it a real method call, so the JIT never merges its
            // body into the caller.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return applyToMembers;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                applyToMembers = value;
            }
        }

        public bool Exclude {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return exclude;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                exclude = value;
            }
        }

        public string Feature {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return feature;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                feature = value;
            }
        }

        public bool StripAfterObfuscation {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return stripAfterObfuscation;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                stripAfterObfuscation = value;
            }
        }

        /// <summary>
        /// AlwaysTrue and AlwaysFalse return fixed constants and read no state.
        /// </summary>
        internal static bool AlwaysTrue() {
            return true;
        }

        internal static bool AlwaysFalse() {
            return false;
        }
    }
}
#pragma warning restore 1591
