// Stand-in for the maker's WPF view layer of JPK and EDK (SendJpkViewModel, the parameters window, the declaration
// view), the Ministry's JPK gateway client (SendManager) and EDK licence activation. WPF does not run here: these are
// plain classes with the members that the module calls.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Interface;

namespace Sage.PL.JPK.ViewLayer.ViewModels
{
    // The JPK send view's model: RefreshCommand reads the reports from the repository.
    public class SendJpkViewModel
    {
        private readonly IJpkReportRepository repository;

        public SendJpkViewModel(IJpkReportRepository repository, Sage.PL.JPK.Infrastructure.SendManager sendManager, IJpkSettingsService settings, ICanExecuteService canExecuteService, IActivation activation)
        {
            this.repository = repository;
            RefreshCommand = new RelayCommand(() => Reports = repository.GetReports());
        }

        public IList<JpkReportRecord> Reports { get; private set; } = new List<JpkReportRecord>();

        public ICommand RefreshCommand { get; }

        private class RelayCommand : ICommand
        {
            private readonly Action action;

            public RelayCommand(Action action)
            {
                this.action = action;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => action();
        }
    }
}

namespace Sage.PL.JPK.ViewLayer.Services
{
    public class CanExecuteService : ICanExecuteService
    {
    }

    // The JPK parameters window.
    public class JpkParametersWindowService : IJpkParametersUIService
    {
        public bool Visible { get; private set; } = true;

        public void HideParamsWindow()
        {
            Visible = false;
        }
    }
}

namespace Sage.PL.JPK.Infrastructure
{
    // The Ministry's JPK gateway client: nothing is sent from here.
    public class SendManager
    {
        public SendManager(IJpkSettingsService settings, IAuthorizationDataProvider authorizationDataProvider)
        {
        }
    }
}

namespace Sage.PL.EDK.Activation
{
    // EDK licence activation: nothing is activated here.
    public class EdkActivation : IActivation
    {
    }
}

namespace Sage.PL.EDK.UI.ViewModels
{
    public class DeclarationViewModel
    {
    }
}

namespace Sage.PL.EDK.UI.Controls
{
    public class DeclarationControl
    {
    }
}
