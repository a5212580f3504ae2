using UnityEngine;

/// <summary>
/// This class is a base class to all objects inside the game.
/// It initilizes the base objects for all game object.
/// </summary>
[RequireComponent(typeof(Health))]
public class ActorMonoBehaviour : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake; RequireComponent makes sure a Health component is on the object.
    /// </summary>
    internal Health thisActorHealth;

    /// <summary>
    /// Runs on the gameobject as it awakens
    /// </summary>
    public virtual void Awake()
    {
        // Subclasses that override Awake must call base.Awake or this reference stays null.
        thisActorHealth = gameObject.GetComponent<Health>();
    }

    /// <summary>
    /// Initializes the gameobject for use
    /// </summary>
    public virtual void Start()
    {

    }

    /// <summary>
    /// Handles functionality that runs every frame
    /// </summary>
    private void Update()
    {

    }
}
