/*
 * Defines an attribute that marks code elements with review-tracking data: three yes/no flags
 * (completed, tracked, reviewed) and a free-text comment, each a plain read-write property over
 * its own backing field with no checks. It also offers two static helpers that return fixed
 * constants.
 */
using System;
using System.Runtime.InteropServices;

namespace Annotations {
	#region using directives

	#endregion

	/// <summary>
	/// AllowMultiple lets one element carry several of these attributes, and Inherited = false
	/// keeps derived classes and overriding members from picking them up.
	/// </summary>
	[ComVisible( true ), AttributeUsage( AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false )]

	internal sealed class ReviewStatusAttribute : Attribute {

		private bool isCompleted;

		private bool isTracked;

		private bool isReviewed;

		/// <summary>
		/// Stays null unless Comments is set in the attribute usage.
		/// </summary>
		private string comments;

		// ---------------------------------------------------------------

		public bool IsCompleted {
			get {
				return isCompleted;
			}
			set {
				isCompleted = value;
			}
		}
		// ---------------------------------------------------------------

		public bool IsTracked {
			get {
				return isTracked;
			}
			set {
				isTracked = value;
			}
		}
		// ---------------------------------------------------------------

		public string Comments {
			get {
				return comments;
			}
			set {
				comments = value;
			}
		}
		// ---------------------------------------------------------------

		public bool IsReviewed {
			get {
				return isReviewed;
			}
			set {
				isReviewed = value;
			}
		}
		// ---------------------------------------------------------------

		internal static bool AlwaysTrue() {
			return true;
		}
		// ---------------------------------------------------------------

		internal static bool AlwaysFalse() {
			return false;
		}
	} // class : Attribute

} // namespace Annotations
