/*
 * Declares a late-bound COM interface whose two members each receive a wwSmtp, plus a delegate
 * type with that same signature.
 */
using System.Runtime.InteropServices;

namespace Westwind
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IwwSmtpEvents
    {
        /// <summary>
        /// COM clients call these members by dispatch number, so changing these numbers breaks
        /// existing callers.
        /// </summary>
        [DispId(1)]
        void SendComplete(wwSmtp smtp);

        [DispId(2)]
        void SendError(wwSmtp smtp);
    }

    public delegate void delSmtpNativeEvent(wwSmtp Smtp);

}
