/// <summary>
/// Choices for saving a member sort: no save, the normal list or a party.
/// </summary>
public enum MemberSortSaveType
{
    NoSave,
    Normal,
    Party,
}
