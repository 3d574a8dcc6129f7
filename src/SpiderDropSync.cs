/*
 * Keeps the drop animator in step with the spider by firing a matching trigger on every frame the
 * spider shows one of three named sprites. Any other sprite fires nothing.
 */
using UnityEngine;

public class SpiderDropSync : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spiderSprite;
    [SerializeField]
    private Animator spiderAnimator, dropAnimator;
    void Update()
    {
        if (spiderSprite.sprite.name == "SPIDER_Idle_000")
        {
            dropAnimator.SetTrigger("DropSpider0");
        }
        else if (spiderSprite.sprite.name == "SpiderDance1_000")
        {
            dropAnimator.SetTrigger("DropSpider1");
        }
        else if (spiderSprite.sprite.name == "SpiderDance3_000")
        {
            dropAnimator.SetTrigger("DropSpider3");
        }
    }
}
