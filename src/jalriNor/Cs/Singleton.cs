namespace jalriNor.Cs
{
	/// <summary>
	/// One shared T, made the first time it is asked for.
	/// </summary>
	public class Singleton<T> where T : new()
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}
