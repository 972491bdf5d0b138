using CAN_Master.Models;
using System.ComponentModel;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Resources;
using Newtonsoft.Json;

namespace CAN_Master
{
	public partial class MainWindow : MahApps.Metro.Controls.MetroWindow, INotifyPropertyChanged
	{
		
	}
}
