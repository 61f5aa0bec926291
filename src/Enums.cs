/*
 * Holds shared enums and a float range, nested so callers write names like Enums.e_pos.
 */
using UnityEngine;

public class Enums : MonoBehaviour
{
    public enum e_fontType // fonts
    {
        DEFAULT,
        T_White,
        T_Yellow,
        T_Red,
        T_OK,
    }
    public enum e_gameOver
    {
        NONE,
        TIME_UP,
        DEAD
    }

    public enum e_pos
    {
        /// <summary>
        /// LEFT is 0 and RIGHT is 1; DOWN, CENTER and NONE follow UP as 3, 4 and 5.
        /// </summary>
        RIGHT = 1,
        LEFT = 0,
        UP = 2,
        DOWN,
        CENTER,
        NONE
    }

    public enum e_soundCategory
    {
        NONE,
        AMBIANT,
        MENU,
        TRAIL,
        IMPACT,
        EXPLOSION,
        COIN,
        BUTTON_PRESS,
        BUTTON_RELEASE,
        GAMEOVER
    }
 
    /// <summary>
    /// Lets Unity save and show the range in the inspector; nothing keeps min at or below max.
    /// </summary>
    [System.Serializable]
    public struct t_range
    {
        public float min, max;
    }

    public enum e_type
    {
        NONE,
        COIN_MODE,
        FURY_MODE
    }
}
