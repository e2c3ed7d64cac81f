/*
 * Turns calls into events: UseAccount wraps an account string and UseDeclaration a declaration id
 * in event args, then raises AnnounceAccount or DeclarationSelected with this instance as sender.
 * With no subscribers, both calls do nothing.
 */
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Interface;
using System;

public class JpkParametersAttendant : IJpkParametersAttendant
{
    public virtual event EventHandler<AnnounceAccountEventArgs> AnnounceAccount;

    protected virtual void raise_AnnounceAccount(object sender, AnnounceAccountEventArgs e)
    {
        // Copying the delegate to a local before the null check keeps a subscriber removed on
        // another thread from causing a null call between check and invoke.
        EventHandler<AnnounceAccountEventArgs> handler = AnnounceAccount;
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    public virtual void UseAccount(string account)
    {
        AnnounceAccountEventArgs e = new AnnounceAccountEventArgs();
        e.Account = account;

        raise_AnnounceAccount(this, e);
    }

    public virtual event EventHandler<SelectDeclarationEventArgs> DeclarationSelected;

    protected virtual void raise_DeclarationSelected(object sender, SelectDeclarationEventArgs e)
    {
        EventHandler<SelectDeclarationEventArgs> handler = DeclarationSelected;
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    public void UseDeclaration(int declarationId)
    {
        SelectDeclarationEventArgs e = new SelectDeclarationEventArgs();
        e.DeclarationId = declarationId;

        raise_DeclarationSelected(this, e);
    }
}
