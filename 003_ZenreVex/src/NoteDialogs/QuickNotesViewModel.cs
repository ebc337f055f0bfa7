/*
 * Exposes a QuickNote's Text for binding, copying it in from the model and writing it back on
 * request.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
	public class QuickNoteViewModel : ViewModelBase<QuickNote>
	{
		private string text;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuickNoteViewModel(QuickNote model, bool setModel = true, object parent = null)
			: base(model, setModel, parent)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void SetModel(QuickNote model)
		{
			Text = model.Text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override QuickNote GetModel(QuickNote model)
		{
			// Writes into whichever instance the caller passes and returns that same instance.
			model.Text = Text;
			return model;
		}

		public string Text
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return text;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Every assignment raises the Text change notification, even when the value is
				// unchanged.
				text = value;
				RaisePropertyChanged("Text");
			}
		}
	}
}
