// Stand-in for the LeanTween tween library (no registry serves it): a small working replacement
// for the two tweens that src/ starts. Each frame moves the value from where it was when the tween
// began to the target, reaching it after `time` seconds.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
	/// <summary>Fades the alpha of the Image on the object of rectTransform.</summary>
	public static void alpha(RectTransform rectTransform, float to, float time)
	{
		Image image = rectTransform.GetComponent<Image>();
		float from = image.color.a;
		Tween(time, f => image.color.a = from + (to - from) * f);
	}

	/// <summary>Scales the transform of gameObject.</summary>
	public static void scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform transform = gameObject.transform;
		Vector3 from = transform.localScale;
		Tween(time, f => transform.localScale = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f));
	}

	static void Tween(float time, Action<float> apply)
	{
		double start = Engine.Now;
		Action step = null;
		step = () =>
		{
			double done = Math.Min(1.0, (Engine.Now - start) / time);
			apply((float)done);
			if (done < 1.0)
			{
				Engine.Schedule(0, step);
			}
		};
		Engine.Schedule(0, step);
	}
}
