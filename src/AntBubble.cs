using UnityEngine;

/// <summary>
/// The ant's thought bubble; speech and hints stop it first so bubbles never overlap.
/// </summary>
public class AntBubble : MonoBehaviour
{
    //Thoughts
    [Header("Thought")]
    [SerializeField] private SpriteRenderer thoughtContent;

    public void StopThought()
    {
        StopAllCoroutines();
        thoughtContent.gameObject.SetActive(false);
    }
}
