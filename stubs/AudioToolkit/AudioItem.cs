// Stand-in for the audio plug-in's named sound, made of sub-items.
public class AudioItem
{
	public string Name;
	public AudioSubItem[] subItems;
}
