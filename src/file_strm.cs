/// <summary>Helpers of the file streams.</summary>
public static class file_strm
{
	/// <summary>A first-in first-out queue of a fixed size: a push to a full queue is refused.</summary>
	public class StaticQueue<T>
	{
		T[] m_Buff;
		int m_Top;
		int m_Count;

		public StaticQueue(int size)
		{
			m_Buff = new T[size];
		}

		public void Reset()
		{
			m_Top = 0;
			m_Count = 0;
		}

		/// <summary>Adds item at the end; false when the queue is full.</summary>
		public bool Push(T item)
		{
			if (m_Count >= m_Buff.Length) {
				return false;
			}
			m_Buff[(m_Top + m_Count) % m_Buff.Length] = item;
			m_Count++;
			return true;
		}
	}
}
