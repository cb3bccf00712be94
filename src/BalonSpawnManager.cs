/*
 * Declares an empty component class with no fields or behaviour.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Events;
public class BalonSpawnManager : MonoBehaviour
{

}
