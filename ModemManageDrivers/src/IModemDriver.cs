namespace ModemManage.Drivers
{
    /// <summary>
    /// Receives what a modem driver reads: a modem's reply, or the text of an error.
    /// </summary>
    public interface IModemDriver
    {
        void OnData(string data);

        void OnError(string error);
    }
}
