/*
 * An empty abstract base for Unity components; it declares no members.
 */
using UnityEngine;

public abstract class AbstractAvatar : MonoBehaviour
{
}
