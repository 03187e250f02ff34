// Replacement for NGUI's tweens and SpringPanel: they move their target on the engine's clock.
using UnityEngine;

/// <summary>Plays once: waits delay, then samples from -> to over duration and turns itself off.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float duration = 1;
	public float delay;

	float factor;
	float waited;
	bool forward = true;

	protected abstract void OnUpdate(float factor);

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void ResetToBeginning()
	{
		factor = forward ? 0 : 1;
		waited = 0;
		OnUpdate(factor);
	}

	void Update()
	{
		waited += Time.deltaTime;
		if (waited < delay) return;
		float step = duration > 0 ? Time.deltaTime / duration : 1;
		factor = System.Math.Clamp(factor + (forward ? step : -step), 0f, 1f);
		// EaseInOut gets no easing in this stub and runs linearly, unlike NGUI, which eases both
		// ends.
		float eased = method == Method.EaseOut ? 1 - (1 - factor) * (1 - factor) : method == Method.EaseIn ? factor * factor : factor;
		OnUpdate(eased);
		if (factor == (forward ? 1 : 0)) enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void OnUpdate(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * f;
	}
}

/// <summary>Springs a panel's local position to the target.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		// Only the local position moves here; NGUI's SpringPanel also shifts the panel's clip
		// offset by the same amount.
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, System.Math.Min(1f, strength * Time.deltaTime));
		if (Vector3.Distance(pos, target) < 0.01f) { pos = target; enabled = false; }
		transform.localPosition = pos;
	}
}
