/*
 * Derived view models use this to notify bindings of property changes. UpdateProperty stores a
 * value and raises PropertyChanged only when Object.Equals reports a difference, naming the
 * calling member. The event field is left out of serialization.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VRFSelector.ViewModel
{
    [Serializable]
    public class BaseViewModel: INotifyPropertyChanged
    {
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void UpdateProperty<T>(ref T properValue, T newValue, [CallerMemberName] string properName="")
        {
            if (Object.Equals(properValue, newValue)) return;

            properValue = newValue;
            OnPropertyChanged(properName);
        }

        protected void OnPropertyChanged([CallerMemberName]string propertyName="") {
            // Copying to a local keeps the null check and the call on the same delegate, even if
            // the last handler unsubscribes in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
