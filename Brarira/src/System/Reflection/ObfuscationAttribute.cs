/*
 * Declares two sealed attribute types that only hold flag values: each takes its settings from its
 * constructor or property setters and runs no logic of its own, so whatever reads them back
 * through reflection gets exactly what was set.
 */
namespace System.Reflection
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Applies only to an assembly, at most once, and is not inherited.
	/// </summary>
	[ComVisible(true), AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false, Inherited=false)]
	public sealed class ObfuscateAssemblyAttribute : Attribute
	{
		private bool _assemblyIsPrivate;
		private bool _strip;

		/// <summary>
		/// The private flag is fixed here because it has no setter, while the strip flag starts
		/// true and can be changed afterwards.
		/// </summary>
		public ObfuscateAssemblyAttribute(bool assemblyIsPrivate)
		{
			this._assemblyIsPrivate = assemblyIsPrivate;
			this._strip = true;
		}

		public bool AssemblyIsPrivate
		{
			get
			{
				return this._assemblyIsPrivate;
			}
		}

		public bool StripAfterObfuscation
		{
			get
			{
				return this._strip;
			}
			set
			{
				this._strip = value;
			}
		}
	}
}

namespace System.Reflection
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Applies to nearly every kind of target, may appear several times on the same target, and is
    /// not inherited.
    /// </summary>
    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
    public sealed class ObfuscationAttribute : Attribute
    {
        private bool _applyToMembers;
        private bool _exclude;
        private string _feature;
        private bool _strip;

        /// <summary>
        /// A bare use of the attribute therefore means exclude, apply to members, feature "all" and
        /// strip, until named properties override these.
        /// </summary>
        public ObfuscationAttribute()
        {
            this._exclude = true;
            this._applyToMembers = true;
            this._feature = "all";
            this._strip = true;
        }

        public bool ApplyToMembers
        {
            get
            {
                return this._applyToMembers;
            }
            set
            {
                this._applyToMembers = value;
            }
        }

        public bool Exclude
        {
            get
            {
                return this._exclude;
            }
            set
            {
                this._exclude = value;
            }
        }

        /// <summary>
        /// Any string is accepted, null included; nothing checks it against a known set.
        /// </summary>
        public string Feature
        {
            get
            {
                return this._feature;
            }
            set
            {
                this._feature = value;
            }
        }

        public bool StripAfterObfuscation
        {
            get
            {
                return this._strip;
            }
            set
            {
                this._strip = value;
            }
        }
    }
}
