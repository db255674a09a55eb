/*
 * Declares MgrID with a single integer constant named Enemy.
 */
namespace QFramework
{
    public class MgrID
    {
        //临时的，补充一个新的id
        public const int Enemy = 24000;
    }

}
