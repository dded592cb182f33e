/// <summary>A plain (not scene) singleton, made on first use.</summary>
public class SingletonFree<T> where T : new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) instance = new T();
            return instance;
        }
    }
}
