namespace ZenreVex
{
    public partial class RegistrationDialogViewModel
    {
        /// <summary>
        /// The dialog shows the serial key already registered; only another valid key can be registered.
        /// </summary>
        public RegistrationDialogViewModel()
        {
            existingSerial = SerialKeyProvider.SerialKey?.ToString();
            Serial = existingSerial;
        }
    }
}
