/*
 * Empty component whose attributes make Unity add a Rigidbody, CapsuleCollider and Animator.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Animator))]

public class scriptstore : MonoBehaviour {
}
