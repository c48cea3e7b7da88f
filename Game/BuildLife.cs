/*
 * Health bar over a building. It shrinks a sliced sprite's width with the remaining life and
 * switches to the red sprite when life is low. It starts hidden and appears on the first SetLife
 * call.
 */
using UnityEngine;

public class BuildLife : MonoBehaviour
{
    public struct BuildLifeColor
    {
        public const string RED = "bloodred";
        public const string PURPLE = "bloodzi";
        public const string GREEN = "bloodgreen";
    }

    public tk2dSlicedSprite m_pLife;
    private float m_fMaxSpriteWidth;
    private float m_fMaxSpriteHeight;
    public float m_fChangColorPercent = 0.3f;

    private bool m_bFirstSetLife = true;

    void Start()
    {
        m_bFirstSetLife = true;

        // The full size is read once from the sprite as authored; SetLife scales only the width
        // from it.
        Vector2 dimensions = m_pLife.dimensions;
        m_fMaxSpriteWidth = dimensions.x;
        m_fMaxSpriteHeight = dimensions.y;
        gameObject.SetActive(false);
    }

    private void CheckColor(int iColorType)
    {
        if (iColorType == 2)
        {
            m_pLife.SetSprite(BuildLifeColor.PURPLE);
        }
        else
        {
            m_pLife.SetSprite(BuildLifeColor.GREEN);
        }
    }

    public void SetLife(int iCurLife, int iMaxLife, int iColorType)
    {
        // Only the first call activates the bar, so once it is hidden for zero life, a later
        // positive value does not show it again.
        if (m_bFirstSetLife)
        {
            m_bFirstSetLife = false;
            gameObject.SetActive(true);
            CheckColor(iColorType);
        }

        if (iCurLife <= 0)
        {
            gameObject.SetActive(false);
            return;
        }

        float fPingFenBi = (float)iCurLife / (float)iMaxLife;

        // At or below the threshold (0.3 by default, so 30 of 100) the red sprite is used. Above
        // it, colour type 2 is purple and all others are green.
        if (fPingFenBi <= m_fChangColorPercent)
        {
            m_pLife.SetSprite(BuildLifeColor.RED);
        }
        else
        {
            CheckColor(iColorType);
        }

        // The width is clamped to 10%..100% of full width. With a full width of 100, 5 of 100 life
        // still draws 10 units.
        if (fPingFenBi > 1)
        {
            fPingFenBi = 1;
        }

        if (fPingFenBi < 0.1f)
        {
            fPingFenBi = 0.1f;
        }

        float fNowWidth = fPingFenBi * m_fMaxSpriteWidth;
        Vector2 pResetSize = new Vector2(fNowWidth, m_fMaxSpriteHeight);
        m_pLife.dimensions = pResetSize;
    }
}
