/*
 * Records the active guide step in the static m_iCurGuideId and in the user, then broadcasts to
 * every object tagged guide, where each GuideObject decides whether the step is its own.
 */
using UnityEngine;

public class Guide_UI : MonoBehaviour
{
    public static int m_iCurGuideId = -1;

    public void SetGuideShow(int guideId)
    {
        // Guide 1001 is skipped at level 15 or above, before any state changes.
        if (guideId == 1001 && Client.GetLevel() >= 15)
            return;
        m_iCurGuideId = guideId;
        Client.GetUser().g_iGuideId = guideId;
        // Ids below 1 are recorded but nothing is broadcast.
        if (guideId < 1)
        {
            return;
        }

        if (Client.GetUser().g_iGuideQueue == 1 && guideId == 1001)
        {
            return;
        }

        GameObject[] gos = Client.FindGameObjectsWithTag("guide");
        foreach (GameObject go in gos)
        {
            go.SendMessage("ShowGuide", SendMessageOptions.DontRequireReceiver);
        }
    }

    //隐藏guide
    public void HideGuideWithoutId(int guidId)
    {
        GameObject[] gos = Client.FindGameObjectsWithTag("guide");
        foreach (GameObject go in gos)
        {
            go.SendMessage("HideGuideWithoutId", guidId, SendMessageOptions.DontRequireReceiver);
        }
    }

}
