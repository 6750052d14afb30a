/*
 * Slides this object back and forth along local X by distance over time seconds, at constant speed
 * and with no end.
 */
using UnityEngine;
using DG.Tweening;

public class AnimationLevelArrow : MonoBehaviour
{
    [SerializeField] private float distance = 10, time = 1;

    private void Awake()
    {
        transform.DOLocalMoveX(transform.localPosition.x + distance, time)
            .SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
}
