/*
 * Serves as the base for bindable models: subclasses call OnPropertyChanged from a setter, and
 * CallerMemberName fills in that property's name when none is passed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CAN_Master.Models
{
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
