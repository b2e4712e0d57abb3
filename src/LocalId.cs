/*
 * Loads the saved account and exposes its id and password; both are empty strings when no account
 * is stored or its id is empty.
 */
using Galrarel;

[Version("v4")]
public class LocalId
{
    public Account account {get; private set;}
    public string id {get; private set;}
    public string pw {get; private set;}

    public LocalId()
    {
        account = Account.Read();

        if(account == null || string.IsNullOrEmpty(account.id))
        {
            id = string.Empty;
            pw = string.Empty;
        } else
        {
            id = account.id;
            pw = account.pw;
        }
    }
}
