/*
 * Adds nothing to Unit; it is a Unit of its own type.
 */
namespace TimeManagerEngine
{
    public class Worker : Unit
    {
    }
}
