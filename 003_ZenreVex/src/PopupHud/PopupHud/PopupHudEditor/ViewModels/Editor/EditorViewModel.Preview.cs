namespace ZenreVex.PopupHudEditor
{
	public partial class EditorViewModel
	{
		/// <summary>
		/// The hud and popup editors override these to preview the edited profile in the replayer;
		/// a plain editor has nothing to preview.
		/// </summary>
		public virtual bool PreviewCanExecute()
		{
			return false;
		}

		public virtual void PreviewExecute()
		{
		}
	}
}
