namespace TimeManagerEngine
{
    public class Wizard : Unit
    {
    }
}
