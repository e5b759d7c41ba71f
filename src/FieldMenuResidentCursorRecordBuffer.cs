using System;

/// <summary>
/// The field menu's cursor memory that lives while an adventure runs: one remembered cursor
/// place per menu list slot (-1 = none), made by CreateBuffer and dropped by DestroyBuffer.
/// </summary>
public class FieldMenuResidentCursorRecordBuffer : IDisposable
{
	public const int RECORD_NUM = 64;

	int[] m_record;

	public void CreateBuffer()
	{
		m_record = new int[RECORD_NUM];
		for (int i = 0; i < RECORD_NUM; i++) {
			m_record[i] = -1;
		}
	}

	public void DestroyBuffer()
	{
		m_record = null;
	}

	public void Dispose()
	{
		DestroyBuffer();
	}
}
