/*
 * Exposes a bindable command that places a call through MauiEssentialsServices, which opens the
 * dialer only on supported devices.
 */
using TalneTra.Maui.Services;

namespace TalneTra.Maui.Helper
{
	public class PhoneDialer
	{
        string phoneNumber;        

        public Command CallNumberCommand { get; }
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        public PhoneDialer()
        {
            CallNumberCommand = new Command(OnCallNumber);
        }

        void OnCallNumber()
        {
            // Each run reassigns the field, so a value set earlier through PhoneNumber is replaced
            // before dialing.
            phoneNumber = "+39 000.00000000";
            MauiEssentialsServices.CallNumberPhone(PhoneNumber);
        }
    }
}
