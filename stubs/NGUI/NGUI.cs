// Stand-in for the NGUI user-interface plug-in (global namespace): widgets, panels, buttons that
// send messages, sliders, grid centring, drag panels, tweens and localization. Nothing is drawn;
// the values are kept for the host to show. Written from the game's calls, not from the plug-in.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get => color.a; set => color.a = value; }
}

public class UILabel : UIWidget { public string text = ""; }
public class UISprite : UIWidget { public string spriteName = ""; }
public class UITexture : UIWidget { public Texture mainTexture; }
public class UIPanel : MonoBehaviour { public float alpha = 1; }
public class UIButton : MonoBehaviour { }
public class UIImageButton : MonoBehaviour { }
public class UISlider : MonoBehaviour { public float value; }

/// <summary>The grid child that the last drag centred (the host's drag sets it); the first child until then.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;
    void OnEnable() { if (centeredObject == null && transform.childCount > 0) centeredObject = transform.GetChild(0).gameObject; }
}

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();
    /// <summary>Raised when a drag of the panel ends.</summary>
    public OnDragFinished onDragFinished;
}

/// <summary>The input camera: lastHit is what the last touch hit (the host sets it before a click).</summary>
public class UICamera : MonoBehaviour { public static RaycastHit lastHit; }

/// <summary>On the trigger it answers (a click, a press or a release) sends functionName to target, or to its own object.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnPress(bool isPressed)
    {
        if (trigger == Trigger.OnPress || trigger == (isPressed ? Trigger.OnPressTrue : Trigger.OnPressFalse)) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject);
    }
}

/// <summary>The language the texts are shown in, kept in the "Language" preference.</summary>
public class Localization
{
    public static Localization instance { get; } = new Localization();
    public string currentLanguage
    {
        get => PlayerPrefs.GetString("Language", "English");
        set => PlayerPrefs.SetString("Language", value);
    }
}

public class EventDelegate
{
    public delegate void Callback();
    public Callback callback;
    public static void Add(List<EventDelegate> list, Callback callback) => list.Add(new EventDelegate { callback = callback });
}

/// <summary>An enabled tween plays toward its end by itself (on the unscaled frame time) and raises onFinished there.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float tweenFactor;
    public Direction direction { get; private set; } = Direction.Forward;

    public void PlayForward() => Play(Direction.Forward);
    public void PlayReverse() => Play(Direction.Reverse);
    void Play(Direction to) { direction = to; enabled = true; }

    void Update()
    {
        float step = duration > 0 ? Host.FrameTime / duration : 1;
        tweenFactor = Mathf.Clamp01(tweenFactor + (direction == Direction.Forward ? step : -step));
        Sample(tweenFactor);
        if (tweenFactor == (direction == Direction.Forward ? 1 : 0))
        {
            enabled = false;
            foreach (var d in onFinished.ToArray()) d.callback?.Invoke();
        }
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    protected override void Sample(float factor)
    {
        float a = Mathf.Lerp(from, to, factor);
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = a;
        var panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = a;
    }
}
