/*
 * Plays animations by name on the legacy Animation component and reports when a reload finishes.
 * Reload and death clips play once, and when a reload stops playing Update sends ReloadComplete. A
 * looping clip is crossfaded again until playback has started.
 */
using UnityEngine;

public class GangsterQAnim : MonoBehaviour
{
	private string preAnimName;
	private bool bReload = false;
	private bool bTest = false;
	public bool bDeath = false;
    private AnimationState shoot;

	// Use this for initialization
	void Start () {
		animation.Stop();
		animation.wrapMode = WrapMode.Loop;
	}
	
	// Update is called once per frame
	void Update () {
		if(bReload && !animation.isPlaying)
		{
            SendMessage("ReloadComplete", SendMessageOptions.DontRequireReceiver);
			bReload = false;
		}

		// bTest stays set until a frame finds something playing, and then the retries stop.
		if(bTest)
		{
			if(!animation.isPlaying)
			{
				animation.CrossFade(preAnimName);
			}
			else
			{
				bTest = false;
			}
		}
	}

	public void playAnimByName(string animName)
	{
		preAnimName = animName;
		if(animName.StartsWith("death") || animName.Contains("reload"))
		{
			if(animName.Contains("reload"))
			{
				animation[animName].wrapMode = WrapMode.Once;
				animation.CrossFade(animName);
				bReload = true;
			}
			else
			{
				animation[animName].wrapMode = WrapMode.Once;
				animation.CrossFade(animName);
				bDeath = true;
			}
			bTest = false;
		}
		else
		{
			animation.wrapMode = WrapMode.Loop;
			animation.CrossFade(animName);
			bTest = true;
		}
	}
}
