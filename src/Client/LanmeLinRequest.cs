/*
 * Serves as the common base type for this game's requests and adds nothing to ClientRequest.
 */
using DravaRel;
using Client.Data;
using Client.Data.CodexData;

namespace Client
{
    public abstract class LanmeLinRequest : ClientRequest
    {
        protected LanmeLinRequest():base()
        {
        }

    }
}
