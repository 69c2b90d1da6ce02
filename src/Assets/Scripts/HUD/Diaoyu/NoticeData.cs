/// <summary>
/// Holds one notice: id code, time text and count; the constructor takes time, count, id.
/// </summary>
public class NoticeData{
	
	public int id;
	public string time;
	public int count;
	
	public NoticeData(string time,int count,int id)
	{
		
		this.id = id;
		this.time = time;
		this.count = count;
	}
}
