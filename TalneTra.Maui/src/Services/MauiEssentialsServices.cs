/*
 * Wraps the MAUI Essentials dialer and email composer, and does nothing when the device lacks
 * support.
 */
using Microsoft.Maui.ApplicationModel.Communication;
using System;

namespace TalneTra.Maui.Services
{
    public static class MauiEssentialsServices
    {
        public static void CallNumberPhone(String number)
        {
            if (PhoneDialer.Default.IsSupported)
            {
                PhoneDialer.Default.Open(number);
            }
        }
        /// <summary>
        /// Being async void, it cannot be awaited by callers.
        /// </summary>
        public static async void SendEmail(String email)
        {
            if (Email.Default.IsComposeSupported)

            {
                // The draft has a fixed subject, an empty plain-text body and the given address as
                // its only recipient.
                EmailMessage message = new()
                {
                    Subject = "Informazioni da App",
                    Body = "",
                    BodyFormat = EmailBodyFormat.PlainText,
                    To = new List<string> { email },
                };

                await Email.Default.ComposeAsync(message);

            }
        }
    }
}
