/*
 * Drives the native PWF service layer through raw pointers. Each test builds unmanaged records
 * with Native.Record and Native.Text, wraps a managed Pwf in a PwfService, and calls Module1 entry
 * points. It then checks either the managed Pwf state or int counters read straight out of the
 * control object's memory. Tests that flip the static Module1.pwfSynchronisationTest flag set it
 * back to 0 at once, so later service creations get the normal path.
 */
using System;
using System.Windows.Forms;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.Defs;
using Sage.PL.SDrive.Defs;
using Xunit;

// PWF services, Sage Drive state and WinForms controls in MFC views.
public unsafe class PwfServiceTests
{
    /// <summary>
    /// Reads the int at a byte offset into the object GetPwfControlObject returns. Offsets 0, 4 and
    /// 8 serve as separate counters. The pointer is dereferenced as is, so a control object must
    /// exist before this is called.
    /// </summary>
    private static int Notices(int offset) => *(int*)((byte*)Module1.GetPwfControlObject() + offset);

    /// <summary>
    /// Allocates a 12-byte native record and runs the PwfService constructor over it, binding it to
    /// pwf. The record is the object's storage.
    /// </summary>
    private static PwfService* Service(Pwf pwf) => Module1.PwfService_ctor((PwfService*)Native.Record(12u), pwf);

    private static IPwfTaskRepository Tasks(params (int company, short state, int session)[] records)
    {
        // Each tuple becomes one 72-byte record: sequential id from 1 at offset 0, company at 4,
        // state as a short at 8, session at 38. With no tuples the file stays empty.
        CXBtbase* file = BtrieveFile.Open(72u);
        int id = 1;
        foreach (var (company, state, session) in records)
        {
            byte* record = Native.Record(72u);
            *(int*)record = id++;
            *(int*)(record + 4) = company;
            *(short*)(record + 8) = state;
            *(int*)(record + 38) = session;
            BtrieveFile.Of(file).Insert(record);
        }
        // The repository is built over the same file handle, so the records inserted above are
        // what service queries see.
        return Module1.elk((PwfTaskBtbaseRepository*)Module1.CreatePwfTaskBtbaseRepository(file));
    }

    [Fact]
    public void FileServiceCountsFilesReadyToImport_DummyInTestMode()
    {
        var pwf = new Pwf(Tasks(), new SessionParameters());
        pwf.FilesOnDrive.AddRange(new[] { "a.pdf", "b.pdf" });
        IPwfService* baseService = (IPwfService*)Service(pwf);

        // Both file services share one base service. Only the one created while the flag is 1 is
        // expected to report 0 instead of the two names added to FilesOnDrive.
        IPwfFileService* real = Module1.CreatePwfFileService(baseService);
        Module1.pwfSynchronisationTest = 1;
        IPwfFileService* dummy = Module1.CreatePwfFileService(baseService);
        Module1.pwfSynchronisationTest = 0;

        Assert.Equal(2, Module1.GetFilesReadyToImportCount((PwfFileService*)real));
        Assert.Equal(0, Module1.GetFilesReadyToImportCount((PwfFileService*)dummy));
    }

    [Fact]
    public void NotifyPwfControlObjectReachesTheControlObjectWhenThereIsOne()
    {
        // This call happens before any control object exists. The counter at offset 0 is expected
        // to read 1, not 2, after the second call.
        Module1.NotifyPwfControlObject();
        Module1.CreatePwfControlObject();

        Module1.NotifyPwfControlObject();

        Assert.Equal(1, Notices(0));
    }

    [Fact]
    public void ActiveAndFaultedTasksOfTheCurrentSession_TaskEventsReachTheControlObject()
    {
        Module1.CreatePwfControlObject();
        var session = new SessionParameters { CompanyId = 5, SessionId = 100 };
        // Only the first task matches company 5 and session 100. The second is on session 101 with
        // state 3, and the third belongs to company 6.
        var pwf = new Pwf(Tasks((5, 1, 100), (5, 3, 101), (6, 3, 100)), session);
        PwfTaskService* service = (PwfTaskService*)Module1.CreatePwfTaskService((IPwfService*)Service(pwf));

        // The same SessionParameters object is changed without rebuilding the service, so the pair
        // read from emk and eml tracks the live session: (1,0) on session 100, then (0,1) on 101,
        // then (0,0) once the company is 7.
        Assert.Equal((1, 0), (Module1.emk(service), Module1.eml(service)));
        session.SessionId = 101;
        Assert.Equal((0, 1), (Module1.emk(service), Module1.eml(service)));
        session.CompanyId = 7;
        Assert.Equal((0, 0), (Module1.emk(service), Module1.eml(service)));
        // The tasks manager sits 4 bytes into the service object. Reporting a change through it
        // should raise the counter at offset 8.
        Module1.GetTasksManager((TasksManagerRoot*)((byte*)service + 4)).ReportTaskChanged(new PwfTaskRecord());
        Assert.Equal(1, Notices(8));
        Module1.pwfSynchronisationTest = 1;
        Assert.True(Module1.CreatePwfTaskService((IPwfService*)Service(pwf)) != null);
        Module1.pwfSynchronisationTest = 0;
    }

    [Fact]
    public void SageDriveStateFollowsTheSecurityService_ExtendedFunctionalityStaysOff()
    {
        Module1.CreatePwfControlObject();
        var pwf = new Pwf(Tasks(), new SessionParameters { SageDriveExtendedFunctionality = true });
        PwfService* service = Service(pwf);
        // This record is never bound to a Pwf and holds only a security service handle at offset
        // 8. Its queries are expected to stay 0 even after the other service's Pwf reports
        // configured.
        PwfService* withoutSecurity = (PwfService*)Native.Record(12u);
        Module1.AllocSecurityServiceHandle((SecurityServiceHandle*)((byte*)withoutSecurity + 8));
        // Three text fields at offsets 0, 4 and 8 form the parameter record that SetEdsCredentials
        // copies into pwf.EdsCredentials.
        byte* eds = Native.Record(12u);
        Native.Text(eds, 0, "login");
        Native.Text(eds, 4, "hasło");
        Native.Text(eds, 8, "https://eds");
        // The int at offset 32 of this 116-byte window record is expected as the first element of
        // the posted message tuple.
        CWnd* window = (CWnd*)Native.Record(116u);
        *(int*)((byte*)window + 32) = 0x1234;

        Assert.Equal((0, 0, 0, 0), (Module1.IsSdConfigured(service), Module1.IsLoggedIn(service), Module1.IsSdInitialised(service), Module1.UseEds(service)));
        pwf.ConfigurationInfo.Configured = pwf.ConfigurationInfo.UseEDS = pwf.LoggedIn = true;
        // Changing the connection state is expected to bump the counter at offset 4 exactly once.
        pwf.SetConnectionState(StateSdConnection.Connected);
        Assert.Equal((1, 1, 1, 1), (Module1.IsSdConfigured(service), Module1.IsLoggedIn(service), Module1.IsSdInitialised(service), Module1.UseEds(service)));
        Assert.Equal((0, 0, 0), (Module1.IsSdConfigured(withoutSecurity), Module1.IsLoggedIn(withoutSecurity), Module1.IsSdInitialised(withoutSecurity)));
        Assert.Equal(1, Notices(4));
        Module1.SetEdsCredentials(service, (SPwfEdsParams*)eds);
        Assert.Equal(("login", "hasło", "https://eds"), (pwf.EdsCredentials.Login, pwf.EdsCredentials.Password, pwf.EdsCredentials.ServiceAddress));
        // Extended functionality is expected to be switched off, although the session started with
        // it set to true.
        Module1.UpdateSageDriveExtendedFunctionality(service);
        Assert.False(pwf.SessionParameters.SageDriveExtendedFunctionality);
        // The message is recorded as (the int at window offset 32, message, wParam, lParam).
        Module1.PostWindowMessage(window, 0x400, 7, 9);
        Assert.Equal((0x1234, 0x400u, 7u, 9), Module1.postedMessages[Module1.postedMessages.Count - 1]);
    }

    [Fact]
    public void HostedControlIsSizedFocusedAndNotAutoScrolled()
    {
        CMxWinFormsView* view = (CMxWinFormsView*)Module1.CreateMxWinFormsView();
        var panel = (Panel)Module1.CreateViewControl(view, typeof(Panel));
        panel.AutoScroll = true;

        // After sizing to 300 by 200, the initial update (with the view cast as a field) and
        // activation, DoEvents pumps pending messages. Then the panel should match the view size,
        // have AutoScroll off although it was set above, and hold focus.
        Module1.OnMxWinFormsViewSize(view, 0, 300, 200);
        Module1.OnMxWinFormsViewFieldInitialUpdate((CMxWinFormsViewField*)view);
        Module1.OnMxWinFormsViewActivate(view, 1, null, null);
        Application.DoEvents();

        Assert.Equal((300, 200), (panel.Width, panel.Height));
        Assert.False(panel.AutoScroll);
        Assert.True(panel.Focused);
        // Closing the hosting form releases its window so it does not outlive the test.
        panel.FindForm().Close();
    }

    [Fact]
    public void ConfigWindowAttachesWhenDetachingWithoutWindowOrWhenRegistered()
    {
        // A 168-byte config record whose attached flag is the int at offset 164.
        byte* config = Native.Record(168u);
        Module1.SetPwfConfigAttached((CPwfConfig*)config, 1);
        Assert.Equal(1, *(int*)(config + 164));
        Module1.SetPwfConfigAttached((CPwfConfig*)config, 0);
        Assert.Equal(0, *(int*)(config + 164));

        // After ejy is called with an empty ANSI string and returns 1, attaching no longer sets
        // the flag. It is set again only once the record is registered as an idle object.
        Assert.Equal(1, Module1.ejy((CPwfFileList*)config, Native.Ansi("")));
        Module1.SetPwfConfigAttached((CPwfConfig*)config, 1);
        Assert.Equal(0, *(int*)(config + 164));
        Module1.RegisterIdleObject((CViewControlObj*)config);
        Module1.SetPwfConfigAttached((CPwfConfig*)config, 1);
        Assert.Equal(1, *(int*)(config + 164));
    }
}
