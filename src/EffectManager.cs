using System.Collections;
using UnityEngine;
using Galrarel;

/// <summary>
/// Puts effects on fighters. The common effects come from their bundle once it is loaded; an
/// effect the bundles lack is a blank object of its name. An effect sits at the fighter's root
/// and plays for two seconds unless the fighter removes it first.
/// </summary>
public class EffectManager : MonoBehaviour
{
    const float playTime = 2f;
    AssetLoader common;

    public IEnumerator LoadCommonEffect()
    {
        if (!AssetBundleManager.isDone)
        {
            yield break;
        }
        common = AssetBundleManager.LoadEffect("s/effect/common");
        yield return common;
    }

    public GameObject OnEffect(string name, BattlePlayer player, bool attack)
    {
        GameObject fx = null;
        if (common != null && common.isDone && !common.isError)
        {
            fx = common.Instantiate<GameObject>(name);
        }
        if (fx == null)
        {
            fx = new GameObject(name);
        }
        fx.name = name;
        fx.transform.SetParent(player.cachedTransform, false);
        player.AddEffect(fx, attack);
        StartCoroutine(Release(player, fx));
        return fx;
    }

    IEnumerator Release(BattlePlayer player, GameObject fx)
    {
        yield return new WaitForSeconds(playTime);
        if (player != null)
        {
            player.RemoveEffect(fx);
        }
        else if (fx != null)
        {
            Destroy(fx);
        }
    }
}
