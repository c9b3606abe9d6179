/*
 * A Unit subclass that declares no members of its own.
 */
namespace TimeManagerEngine
{
    public class Humorist : Unit
    {
    }
}
