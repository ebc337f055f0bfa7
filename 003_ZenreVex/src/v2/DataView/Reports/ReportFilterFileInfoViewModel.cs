/*
 * Wraps a ReportFilterFileInfo for binding, exposing its file name and a selection flag that raise
 * change notifications.
 */
using Common;

namespace ZenreVex.DataView.Reports
{
	public partial class ReportFilterFileInfoViewModel : ObservableObject
	{
		private ReportFilterFileInfo _model;

		public ReportFilterFileInfo Model
		{
			get => _model;
			set => _model = value;
		}

		private string _fileName;
		private bool _isSelected;

		public string FileName
		{
			get => _fileName;
			set
			{
				_fileName = value;
				RaisePropertyChanged(nameof(FileName));
			}
		}

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				_isSelected = value;
				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		/// <summary>
		/// Copies the model's file name at call time. Later renames of the model are not reflected
		/// until this is called again, and setting Model alone raises no notification.
		/// </summary>
		public void OnModelChanged(ReportFilterFileInfo model)
		{
			this.FileName = model.FileName;
			this.Model = model;
		}
	}
}
