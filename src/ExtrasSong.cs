/*
 * One song button: a click forwards its ID to MusicPanel.ChooseOtherSong, and ChooseSprite shows
 * the "stop" sprite when passed true and the "play" sprite when passed false.
 */
using UnityEngine;
using TimeManagerEngine;

public class ExtrasSong : MonoBehaviour
{
    const string _playSpriteName = "play";
    const string _pauseSpriteName = "stop";

    public int ID = 0;
    public tk2dSprite SougBtnIcon;

    public void OnBtnSongClick()
    {
        MusicPanel.Instance.ChooseOtherSong(ID);
    }

    public void ChooseSprite(bool isActiveSprite)
    {
        if (isActiveSprite)
        {
            SougBtnIcon.SetSprite(_pauseSpriteName);
        }
        else
        {
            SougBtnIcon.SetSprite(_playSpriteName);
        }
    }
}
