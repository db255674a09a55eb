/*
 * Declares an empty ArConst class in the SolleVel namespace.
 */
namespace SolleVel
{
    public class ArConst
    {
    }
}
