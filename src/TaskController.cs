using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class TaskController : MonoBehaviour
{
    
	}
