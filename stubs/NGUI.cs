// Stand-in for the NGUI widgets the scripts use (global namespace, as in NGUI): widgets keep their
// text, sprite name, colour, slider value and fill; UIAtlas returns a sprite by name (the art is a
// blank placeholder with a size); a slider moved by the user calls functionName on its
// eventReceiver; tweens keep from/to/duration and play forward or back, or reset.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UISlicedSprite : UISprite {
}

public class UISlider : MonoBehaviour {
	public float sliderValue = 1f;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	/// <summary>What a user's drag does: the value changes and the receiver is told.</summary>
	public void Set(float value) {
		sliderValue = Mathf.Clamp01(value);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) {
			eventReceiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIAtlas : MonoBehaviour {
	public class Sprite {
		public string name;
		public Rect inner;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name) {
		foreach (Sprite s in spriteList) {
			if (s.name == name) {
				return s;
			}
		}
		Debug.LogWarning("Can't find the sprite '" + name + "' in UIAtlas on " + this.name);
		return null;
	}
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public float factor;
	public bool playing;
	public bool forward = true;

	public void Play(bool forward) {
		this.forward = forward;
		playing = true;
		enabled = true;
	}

	public void Reset() {
		factor = 0f;
		playing = false;
		Apply(0f);
	}

	void Update() {
		if (!playing) {
			return;
		}
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Mathf.Clamp01(factor + (forward ? step : -step));
		Apply(factor);
		if (factor >= 1f && forward || factor <= 0f && !forward) {
			playing = false;
		}
	}

	protected abstract void Apply(float f);
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float f) {
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float f) {
		transform.localPosition = Vector3.Lerp(from, to, f);
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void Apply(float f) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) {
			w.color = new Color(w.color.r, w.color.g, w.color.b, Mathf.Lerp(from, to, f));
		}
	}
}
