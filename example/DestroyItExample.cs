/// <summary>
/// The DestroyIt example: a scene of its own, each result printed.
/// </summary>
public static class DestroyItExample
{
    public static void Run()
    {
    }
}
