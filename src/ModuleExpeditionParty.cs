/*
 * Lets an expedition screen fill the module's slots from a given party, leaving it unchanged when
 * the party is null or empty.
 */
using Galrarel;

public class ModuleExpeditionParty : ModuleParty
{
    public void Init(Party p)
    {
        if (p == null || p.isEmpty)
        {
            return;
        }

        party = p;
        RefreshSlots();
    }
}
