using System.ServiceModel;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// ОБЩИЙ ИНТЕРФЕЙС ДЛЯ ПРОТОКОЛОВ
    /// Нативная альтернатива: BraleTra.ChannelTypes.ProcessProtocol
    /// </summary>
    public interface IChannelProtocol
    {
        /// <summary>
        /// The callback must be set before data arrives, because replies are sent out through it.
        /// </summary>
        void SetCallback(IChannelProtocolCallback callback);

        /// <summary>
        /// Информация о найденных приемниках
        /// </summary>
        bool Scan();
        /// <summary>
        /// Passes identity and port details to the protocol before it exchanges data.
        /// </summary>
        void setInfo(UUID uuid, UUID connectionUuid, CurrTermType termType, string info);

        /// <summary>
        /// Данные для протокола обработать.
        /// </summary>
        void OnData(byte[] buffer);
        /// <summary>
        /// Called when the channel closes.
        /// </summary>
        void OnClose();
    }

    /// <summary>
    /// КОЛБЭК ОТ ПРОТОКОЛА В СЕТЬ
    /// </summary>
    public interface IChannelProtocolCallback
    {
        /// <summary>
        /// Goes the other way from IChannelProtocol: the protocol uses these calls to write bytes
        /// to the link and to close it.
        /// </summary>
        void Send(byte[] bytes);
        void Close();
    }
}
