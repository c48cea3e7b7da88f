using UnityEngine;

/// <summary>
/// 动画特效: 挂在特效预设上, 持有播放特效的tk2d动画精灵
/// </summary>
public class AinEffect : MonoBehaviour
{
    public tk2dAnimatedSprite m_AnimatedSprite;     //特效动画精灵
}
