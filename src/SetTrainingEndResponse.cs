/*
 * Parses the reply that ends a training, made of three training slot entries and the updated
 * characters. Slots are built as TrainingResponse(1) to TrainingResponse(3), all reading the first
 * element of training_info. A first element that is not a dictionary stops parsing and leaves both
 * lists null, and a null character list leaves only characters null.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class SetTrainingEndResponse : ReefResponse
{
    public List<TrainingResponse> trainings;
    public List<CharacterResponse> characters;
    

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

        if (!result) return;

        // parse Trainings
        var temp = json.GetList("training_info");
        var trainList = temp[0] as Dictionary<string, object>;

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
        if (charList == null) return;

        characters = new List<CharacterResponse>();
        foreach(var item in charList)
        {
            var ch = new CharacterResponse();
            ch.FromJson(item as Dictionary<string, object>);
            characters.Add(ch);
        }
    }
}
