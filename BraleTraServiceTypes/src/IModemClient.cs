namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Signature must stay identical to IHub.ModemPairing so one method can implement both.
    /// </summary>
    public interface IModemClient
    {
        /// <summary>
        /// Запустить процесс блютус-сопряжения
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="bltPort"></param>
        /// <param name="receiverUuid"></param>
        void ModemPairing(string serialPort, string bltPort, UUID receiverUuid, bool pair);
    }
}
