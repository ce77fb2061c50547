/// <summary>
/// Generic singleton: one instance of T, made the first time it is asked for.
/// </summary>
public class Singletone<T> where T : class, new() {
private static T _instance;

	static public T instance
	{
		get
		{
			if(_instance == null) _instance = new T();
			return _instance;
		}
	}
}
