// The start: does Unity's part (builds the first scene, runs frames, feeds input).
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
