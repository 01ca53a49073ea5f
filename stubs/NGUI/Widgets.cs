// Stand-in for NGUI's widgets and controls (UIWidget, UILabel, UISprite, UITexture, UIPanel, UISlider, UIInput, UIToggle, UIButton, ...): state only, no drawing.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;

	public void MarkAsChangedLite() { }
}

public class UILabel : UIWidget
{
	string mText = "";
	public int fontSize = 16;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;
	public Vector4 clipRange;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIInput : MonoBehaviour
{
	string mValue = "";
	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	/// <summary>The typed text; the input's label shows it.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null)
				label.text = mValue;
		}
	}

	/// <summary>What the keyboard's Enter does: runs the onSubmit callbacks.</summary>
	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}
}

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();
	bool mIsActive;
	/// <summary>Toggles of the same non-zero group on active objects form a radio group.</summary>
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>Setting a new state turns the group's others off and runs the onChange callbacks.</summary>
	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive == value)
				return;
			if (value && group != 0)
				foreach (UIToggle other in list.ToArray())
					if (other != this && other.group == group)
						other.value = false;
			mIsActive = value;
			EventDelegate.Execute(onChange);
		}
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	public bool isEnabled
	{
		get { return enabled; }
	}
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIPlaySound : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
}

/// <summary>NGUI's tweens; nothing in the game waits on them, so they hold their values.</summary>
public class UITweener : MonoBehaviour
{
}

public class TweenAlpha : UITweener
{
}

public class TweenVolume : UITweener
{
}
