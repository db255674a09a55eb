/*
 * Reply to the collection check. Its data type declares no fields.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_CollectCheck_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {

        }
        public S2C_Data data;
    }

}
