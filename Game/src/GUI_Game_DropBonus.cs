/*
 * Shows a floating "+N" bonus popup. Play places and animates it and credits the score to
 * SceneGame, and EndAnim hides it again. OnEnable and OnDisable keep the static Instance on the
 * live component.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_DropBonus : MonoBehaviour
{
    private static GUI_Game_DropBonus ms_Instance = null;
    public static GUI_Game_DropBonus Instance { get { return ms_Instance; } }

    public GameObject root;
    public UILabel number;

    void OnEnable()
    {
        ms_Instance = this;
    }

    void OnDisable()
    {
        ms_Instance = null;
    }
    public void Play(Vector3 _pos, int _score)
    {
        Vector3 pos = _pos;
        // Clamps x to the range -188 to 188, so an x of 250 becomes 188. Only the popup's position
        // is clamped. SceneGame.Score still receives the original _pos.
        pos.x = Mathf.Max(-188.0f, pos.x);
        pos.x = Mathf.Min(188.0f, pos.x);
        transform.localPosition = pos;
        root.SetActive(true);
        number.text = string.Format("+{0}", _score);
        animation.Play();

        SceneGame.Instance.Score(_pos, _score);
    }
    void EndAnim()
    {
        root.SetActive(false);
    }
}
