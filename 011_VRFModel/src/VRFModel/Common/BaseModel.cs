/*
 * Gives derived models property-change notification. Setters pass their backing field to
 * UpdateProper, which writes the new value and raises PropertyChanged only when it differs from
 * the old one. ReleaseListening raises the same event, but under the fixed name "ReleaseListening"
 * rather than a property name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VRFModel.Common
{
    [Serializable]
    public abstract class BaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing field, so serializing a
        /// [Serializable] subclass does not carry its subscribed handlers along.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void UpdateProper<T>(ref T properValue, T newValue, [CallerMemberName] string properName = "")
        {
            // Object.Equals handles null on either side and uses the type's Equals override, so
            // assigning an equal value raises no event.
            if (Object.Equals(properValue, newValue))
                return;
            properValue = newValue;
            OnPropertyChanged(properName);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copied to a local so the null check and the call use the same delegate even if a
            // handler unsubscribes in between.
            var eventHandler = PropertyChanged;
            if (eventHandler != null) 
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void ReleaseListening()
        {
            var eventHandler = PropertyChanged;
            if (eventHandler != null) 
            {
                eventHandler(this, new PropertyChangedEventArgs("ReleaseListening"));
            }
        }

    }
}
