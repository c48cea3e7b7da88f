/*
 * Hides the Ranking panel when this object is clicked.
 */
using UnityEngine;

public class Rank_close_btn : MonoBehaviour
{
    public void OnClick()
    {
        Client.HidePanel("Ranking");
    }
}
