// Stand-in for the NGUI UI kit: widgets that hold their text, sprite and colour (nothing is drawn),
// buttons with onClick delegates, and tweens that move their target from `from` to `to` each frame
// and call onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback m_Callback;

	public EventDelegate(Callback call)
	{
		m_Callback = call;
	}

	public void Execute()
	{
		m_Callback();
	}

	public static void Execute(List<EventDelegate> list)
	{
		// A null list throws here, unlike NGUI's Execute, which skips a null list.
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	// There are no prefabs here: a missing one gives an empty child, as a new object would.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = new GameObject(prefab != null ? prefab.name : "GameObject");
		go.transform.parent = parent.transform;
		return go;
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool m_Started;
	float m_StartTime;
	float m_Factor;

	public void ResetToBeginning()
	{
		m_Started = false;
		m_Factor = 0f;
		OnUpdate(0f);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	void Update()
	{
		if (!m_Started)
		{
			m_Started = true;
			m_StartTime = Time.time + delay;
		}
		if (Time.time < m_StartTime)
			return;

		// The factor here only grows linearly and the tween plays once forward, unlike NGUI's
		// tweener, which also has Loop and PingPong styles and shapes the factor by an easing
		// method and a curve.
		m_Factor = duration > 0f ? Mathf.Clamp01(m_Factor + Time.deltaTime / duration) : 1f;
		OnUpdate(m_Factor);

		if (m_Factor >= 1f)
		{
			enabled = false;
			m_Started = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = Color.Lerp(from, to, factor);
	}
}
