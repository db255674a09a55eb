/*
 * Reply to the put-online request. Its data type declares no fields.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_CollectGiftOnline_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {

        }
        public S2C_Data data;
    }

}
