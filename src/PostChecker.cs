/*
 * Fetches the post list from the server each time the component is enabled, turns each response
 * into PostData and shows the posts one popup at a time. Each popup's onClose calls ShowNextPost
 * again, so closing one opens the next until none are left. PostData keeps only item slots that
 * have a non-empty number and a non-zero count, stored in two parallel lists.
 */
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

public class PostChecker : MonoBehaviour 
{
    protected List<PostData> posts = new List<PostData>();

#region Monobehaviour
    void OnEnable()
    {
        CoroutineRunner.Start(this, GetPostData());
    }
#endregion

    public IEnumerator GetPostData()
    {
        yield return NetworkCheck.Check();

        posts.Clear();

        var req = Reef.SetPostInfo();
        yield return req;

        // On error the session check runs before the toast, and the list stays empty because it
        // was cleared above.
        if (req.isError)
        {
            yield return SessionCheck.Check(req.response.error);

            Toast.Show(req.displayError, 3f);

            yield break;
        }

        Build(req.response.post_list);

        ShowNextPost();
    }

    void Build(List<PostResponse> list)
    {
        foreach (var p in list)
            posts.Add(new PostData(p));
    }

    public void ShowNextPost()
    {
        if (posts.Count == 0)
            return;

        var data = posts[0];
        posts.RemoveAt(0);

        // The post is taken off the front before it is shown, so a repeated call never shows the
        // same post twice.
        PopupMessage.Show(data).onClose = ShowNextPost;
    }
}

public class PostData
{
    public List<string> items = new List<string>();
    public List<int> counts = new List<int>();

    public PostData(PostResponse r)
    {
        AddItem(r.item_no_1, r.item_cnt_1);
        AddItem(r.item_no_2, r.item_cnt_2);
        AddItem(r.item_no_3, r.item_cnt_3);
    }

    public void AddItem(string itemNo, int cnt)
    {
        if (string.IsNullOrEmpty(itemNo) || cnt == 0)
            return;

        items.Add(itemNo);
        counts.Add(cnt);
    }

    public int count
    {
        get { return items.Count; }
    }

    public void GetItemNo(int i, ref string itemNo, ref int cnt)
    {
        if (i < 0 || i >= count)
        {
            itemNo = string.Empty;
            cnt = 0;
            return;
        }

        itemNo = items[i];
        cnt = counts[i];
    }
}
