/*
 * Drives the skill cut-in panel. CacheIllust must run first: it loads each team member's
 * illustration once, using the illust image as the load target, and stores the sprite and alpha
 * texture under the icon name. The player setter swaps those cached textures back in and picks the
 * frame sprite and name colour by rarity, and the skill setter fills in the name text. When the
 * panel's motion ends, the illustration briefly pulses toward grey and back.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BattleSkillEffect : MonoBehaviour
{
    public Image illust;
    public Image frame;
    public TextMeshProUGUI skillName;     
    public UIMotion motion;

    public List<Sprite> frames = new List<Sprite>();

    Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    Dictionary<string, Texture2D> alphas = new Dictionary<string, Texture2D>();

    void OnEnable()
    {
        motion.onPlayEnd = OnPlayEnd;
    }

    public bool OnPlayEnd(string name)
    {
        var color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
        LeanTween.color(illust.rectTransform, color, 0.1f).setLoopPingPong(1);
        return true;
    }

    public IEnumerator CacheIllust(BattleTeam team)
    {
        foreach (BattlePlayer player in team.players)
        {
            // An icon shared by several players is loaded only once; since illust is the load
            // target, it shows the last icon loaded once caching ends.
            if (sprites.ContainsKey(player.data.icon) == false)
            {
                yield return Galrarel.ImagePool.LoadSprite(illust, "s/illust", player.data.icon);
                sprites.Add(player.data.icon, illust.sprite);
                alphas.Add(player.data.icon, ((ImageWithAlpha)illust).alphaTexture);
            }
        }
    }

    public BattlePlayer player
    {
        set
        {
            // An icon that CacheIllust has not stored throws KeyNotFoundException, and illust must
            // be an ImageWithAlpha for the cast to succeed.
            illust.sprite = sprites[value.data.icon];
            ((ImageWithAlpha)illust).alphaTexture = alphas[value.data.icon];


            // Only rare values 1, 2, 4 and 8 are handled, using frames[0] to frames[3], so frames
            // needs four entries; any other value keeps the previous frame and colour.
            switch (value.data.rare)
            {
                case 1:
                    frame.sprite = frames[0];
                    skillName.color = new Color(0.42745098039215687f, 0.8352941176470589f, 0.8980392156862745f);
                    break;
                case 2:
                    frame.sprite = frames[1];
                    skillName.color = new Color(0.9725490196078431f, 0.6392156862745098f, 0.0f);
                    break;
                case 4:
                    frame.sprite = frames[2];
                    skillName.color = new Color(0.21568627450980393f, 0.8313725490196079f, 0.0f);
                    break;
                case 8:
                    frame.sprite = frames[3];
                    skillName.color = new Color(0.996078431372549f, 0.17254901960784313f, 0.9215686274509803f);
                    break;

            }
        }
    }

    public BattleSkill skill
    {
        set { 
            skillName.text = value.info.displayName; 
        }
    }

    public void SetActive(bool val)
    {
        this.gameObject.SetActive(val);
    }
}
