// Stand-in for the NGUI widgets and tweeners that the game uses. There is nothing to draw: widgets
// keep their text, colour and sprite name; tweeners run a factor over their duration (real time,
// as NGUI's do) once played, and call onFinished at the end; SpringPanel moves its object toward
// its target while enabled; UIGrid lines its children up in a column; NGUITools.DestroyChildren
// empties a parent.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;

    public void MakePixelPerfect()
    {
    }
}

public class UI2DSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 325f;

    public void AddChild(Transform trans)
    {
        trans.parent = transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = new Vector3(0f, -i * cellHeight, 0f);
        }
    }
}

public static class NGUITools
{
    // Takes each child off its parent at once, then destroys it.
    public static void DestroyChildren(this Transform t)
    {
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
        transform.localPosition = Vector3.zero;
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.unscaledDeltaTime);
        if (Vector3.Distance(transform.localPosition, target) < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public Action onFinished;

    float factor;
    int direction;

    public void ResetToBeginning()
    {
        factor = direction < 0 ? 1f : 0f;
        Sample(factor);
    }

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }

    void Update()
    {
        if (direction == 0)
        {
            return;
        }
        factor = Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration);
        Sample(factor);
        if (factor == 0f || factor == 1f)
        {
            direction = 0;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public float value = 1f;

    protected override void Sample(float f)
    {
        value = Mathf.Lerp(from, to, f);
    }
}
