/*
 * A single shared instance hands out the string identifiers the audio layer uses: one bus name,
 * gameplay and interface sound names, and two music track names. Every value sits in a private
 * field and is exposed through a read-only property, so callers reference a property rather than
 * repeating a literal.
 */
using UnityEngine;
using Tortavel.ToolKit;

public class AudioLibrary : SimpleSingleton<AudioLibrary>
{

    /// <summary>
    /// Only exposed through MainBus; nothing in this class changes it after construction.
    /// </summary>
    private string _mainBus = "GameplaySounds";

    private string _hitFloor = "rampage_hit_floor";
    private string _coin = "rampage_coin";
    private string _levelUp = "rampage_level_up";
    private string _hitByBalcony = "rampage_character_hit_by_balcony";
    private string _death = "rampage_character_death";
    private string _hit = "rampage_hit";

    private string _guiClickPlay = "rampage_gui_play";
    private string _guiClick = "rampage_gui_click";
    private string _timeOut = "rampage_timeout2";

    private string _musicMainTheme = "Main Theme";
    private string _musicTitleTrack = "Title track";


    #region Properties

    public string MainBus
    {
        get { return _mainBus; }
    }

    public string SoundHitFloor
    {
        get { return _hitFloor; }
    }

    public string SoundCoin
    {
        get { return _coin; }
    }

    public string SoundLevelUp
    {
        get { return _levelUp; }
    }

    public string SoundHitByBalcony
    {
        get { return _hitByBalcony; }
    }

    public string SoundDeath
    {
        get { return _death; }
    }

    public string SoundHit
    {
        get { return _hit; }
    }

    public string SoundTimeout
    {
        get { return _timeOut; }
    }

    public string SoundGUIClickPlay
    {
        get { return _guiClickPlay; }
    }

    public string SoundGUIClick
    {
        get { return _guiClick; }
    }

    public string MusicMainTheme
    {
        get { return _musicMainTheme; }
    }

    /// <summary>
    /// MusicGameplayTheme returns the "Title track" string held in _musicTitleTrack, not a field
    /// named after gameplay.
    /// </summary>
    public string MusicGameplayTheme
    {
        get { return _musicTitleTrack; }
    }

    #endregion
}
