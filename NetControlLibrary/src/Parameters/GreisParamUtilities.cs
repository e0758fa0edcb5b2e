using BraleTra.ServiceTypes;

namespace NetControlLibrary.Parameters
{
    /// <summary>
    /// Ready-made GREIS requests of the parameters editor.
    /// </summary>
    public static class GreisParamUtilities
    {
        /// <summary>
        /// Bluetooth mode of the receiver; the reply "off" means Bluetooth is off.
        /// </summary>
        private const string BltMode = "/par/blt/mode";

        public static ClientPackElement GetBltClientPack()
        {
            return new ClientPackElement
                       {
                           Control = BltMode,
                           Service = PackElementService.raw,
                           inputValue = "print," + BltMode,
                           userComment = "blt mode"
                       };
        }
    }
}
