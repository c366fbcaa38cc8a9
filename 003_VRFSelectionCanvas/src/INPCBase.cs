using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// Base of the canvas models: handlers are not serialized with the model, so subscribers need
    /// not be serializable.
    /// </summary>
    [Serializable]
    public class INPCBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void UpdateProperty<T>(ref T properValue, T newValue, [CallerMemberName] string properName = "")
        {
            // Equal values raise no event.
            if (Object.Equals(properValue, newValue)) return;

            properValue = newValue;
            OnPropertyChanged(properName);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
