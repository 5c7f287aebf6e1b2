/*
 * Base of the models whose changes can be watched (TelmeVo's DownloadProgressData).
 */
using System.ComponentModel;

namespace Utility.ComponentModel.Models
{
	public abstract class ObservableModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
