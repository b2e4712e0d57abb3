/*
 * Builds three TrainingResponse objects, numbered 1, 2 and 3, all from the first dictionary in
 * training_info.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetTrainingInfoResponse : ReefResponse
{
    public List<TrainingResponse> trainings;

    public GetTrainingInfoResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        var list = json.GetList("training_info", false);
        // Only the first entry is read; if it is not a dictionary, trainings is left unassigned.
        var train = list[0] as Dictionary<string, object>;
        if(train == null) return;

        trainings = new List<TrainingResponse>();
        for(var i = 1; i < 4; i++)
        {
            var t = new TrainingResponse(i);
            t.FromJson(train);
            trainings.Add(t);
        }
    }
}
