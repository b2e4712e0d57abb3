/*
 * Ends a titan training slot and applies the reply, which carries three training slots, updated
 * characters and TP. The response reads the first element of training_info into
 * TrainingResponse(1) to (3), then character_info, then base_info. OnSuccess sets every returned
 * slot, updates each character, and sets tp to eTp plus rTp.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetTitanTrainingEndResponse : ReefResponse
{
    public List<TrainingResponse> trainings;
    public List<CharacterResponse> characters;
    public BaseResponse br;

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

        if (!result) return;

        // parse Trainings
        var temp = json.GetList("training_info");
        var trainList = temp[0] as Dictionary<string, object>;

        // Returning here leaves trainings, characters and br all null.
        if (trainList == null) return;

        trainings = new List<TrainingResponse>();

        for (int i = 1; i < 4; ++i)
        {
            TrainingResponse res = new TrainingResponse(i);
            res.FromJson(trainList);
            trainings.Add(res);
        }

        // parse Characters
        var charList = json.GetList("character_info");
        // Returning here leaves characters and br null even though trainings was filled.
        if (charList == null) return;

        characters = new List<CharacterResponse>();
        foreach (var item in charList)
        {
            var ch = new CharacterResponse();
            ch.FromJson(item as Dictionary<string, object>);
            characters.Add(ch);
        }
        // br is created whether or not base_info exists, so once parsing gets this far it is
        // non-null; without the key its fields keep their initial values.
        br = new BaseResponse();
        if (json.ContainsKey("base_info"))
        {
            br.FromJson(json.GetTable("base_info"));
        }
    }
}


[Version("v4")]
public class SetTitanTrainingEndRequest : LoaderRequest<SetTitanTrainingEndResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "training/setTitanTrainingEnd.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string udid;

    int idx;

    public SetTitanTrainingEndRequest(string unum, int idx) : base(ver, target)
    {
        this.unum = unum;
        this.idx = idx;
        string url = target.SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("train_idx", this.idx);
        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var user = Reef.user;

        var ccount = response.trainings.Count;
        for (var i = 0; i < ccount; i++)
        {
            var res = response.trainings[i];
            // Slots are set in the order 1, 2, 3 that FromJson built them.
            user.training.SetSlot(res);
        }

        var ccount2 = response.characters.Count;
        for (var j = 0; j < ccount2; j++)
        {
            var res = response.characters[j];
            user.AddorUpdateCharacter(res, false);
        }

        // For example, eTp 40 and rTp 15 set user.tp to 55.
        user.tp = response.br.eTp + response.br.rTp;
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;

            // Falls back to the err_setTitanTrainingStart text when the base class has no message.
            return GameString.GetStringFormat("err_setTitanTrainingStart", response.error);
        }
    }
}
