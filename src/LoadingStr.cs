/// <summary>The scene the Loading scene opens next.</summary>
public static class LoadingStr
{
    public static string LoadingName;
}
