using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Biometrics;
using Biometrics.BiometricsGUI;
using DevComponents.WpfRibbon;
using DevComponents.WpfSchedule.Model;
using Dorvolor.Client;
using Dorvolor.Client.Controls.ClientControls;
using Dorvolor.Client.Controls.ClientControls.ContractControls;
using Dorvolor.Client.Controls.ClientControls.FormEmail;
using Dorvolor.Client.Controls.ClientControls.Helpers;
using Dorvolor.Client.Controls.ClientControls.OfficeCalendar;
using Dorvolor.Client.Controls.ClientControls.PatientReminders;
using Dorvolor.Client.Controls.ClientControls.PatientRewards;
using Dorvolor.Client.Controls.ClientControls.ProfessionalControls;
using Dorvolor.Client.Controls.ClientControls.ResponsiblePartyControls;
using Dorvolor.Client.Controls.ClientControls.RibbonOptions;
using Dorvolor.Client.Controls.ClientControls.Security;
using Dorvolor.Client.Controls.ClientControls.Tasks;
using Dorvolor.Client.Controls.ClientControls.TimeClock;
using Dorvolor.Client.Helpers;
using Dorvolor.Client.Login;
using Dorvolor.Client.Settings;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Financial;
using Dorvolor.Server.PresentationLayer;
using OurDataAccess.HumanResources;
using Globals = Dorvolor.Client.Globals;

namespace DorvolorClient
{
    /// <summary>
    /// The main window: the ids the screens work on, and a ribbon whose Home tab has a button for
    /// each top-level screen and dialog of the parts.
    /// </summary>
    public partial class WindowMain : Window
    {
        public WindowMain()
        {
            InitializeComponent();

            // The screens raise these from any window; the ones the start can follow are handled
            // here.
            EventManager.RegisterClassHandler(typeof(Window), OurRoutedEventManager.OpenPatientEvent, new RoutedEventHandler(OpenPatient));
            EventManager.RegisterClassHandler(typeof(Window), OurRoutedEventManager.OpenResponsiblePartyEvent, new RoutedEventHandler(OpenResponsibleParty));
            EventManager.RegisterClassHandler(typeof(Window), OurRoutedEventManager.OpenProfessionalEvent, new RoutedEventHandler(OpenProfessional));
        }

        private int PatientId
        {
            get { return int.TryParse(txtPatientId.Text, out int id) ? id : 0; }
        }

        private int ContractId
        {
            get { return int.TryParse(txtContractId.Text, out int id) ? id : 0; }
        }

        private int ResponsiblePartyId
        {
            get { return int.TryParse(txtResponsiblePartyId.Text, out int id) ? id : 0; }
        }

        private int ProfessionalId
        {
            get { return int.TryParse(txtProfessionalId.Text, out int id) ? id : 0; }
        }

        /// <summary>
        /// Called by GenericAccountProviderEditor. No server contract asks Vanco about credentials,
        /// so only the account's own check runs and the credentials are not marked valid.
        /// </summary>
        public void ValidateVancoCredentials(VancoAccount vancoAccount)
        {
            vancoAccount.AreCredentialsValid = false;
            OurMessageBox.Show(vancoAccount.IsInstanceValid ? "The credentials can not be confirmed with Vanco from this client." : vancoAccount.Message, "Vanco credentials", this);
        }

        /// <summary>
        /// The Home tab as it is built is the default ribbon setting; the operator's stored
        /// setting is applied over it, which also gives each bar its customize entry.
        /// </summary>
        private void WindowMain_Loaded(object sender, RoutedEventArgs e)
        {
            RibbonOptionsHelper.DefaultRibbonSettings = new XDocument(new XElement("RibbonSettings", RibbonOptionsHelper.GetXElement((RibbonBarPanel)homeTab.Content)));
            if (string.IsNullOrWhiteSpace(DorvolorMain.Default.RibbonSettings))
            {
                DorvolorMain.Default.RibbonSettings = RibbonOptionsHelper.DefaultRibbonSettings.ToString();
            }
            RibbonOptionsHelper.ApplyRibbonSettings(ribbon);
        }

        /// <summary>
        /// Shows a screen that is a control in a window of its own. A screen the host saves gets a
        /// Save button; the window closes when the screen raises its close event, and the screen
        /// is cleaned up when the window closes.
        /// </summary>
        private Window ShowScreen(string title, FrameworkElement screen, Action save = null, RoutedEvent closeEvent = null)
        {
            var content = new DockPanel();
            var window = new Window { Title = title, Content = content, Owner = this, Width = 900, Height = 650, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            if (save != null)
            {
                var saveButton = new Button { Content = "Save", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4) };
                saveButton.Click += (sender, e) => save();
                DockPanel.SetDock(saveButton, Dock.Bottom);
                content.Children.Add(saveButton);
            }
            content.Children.Add(screen);
            if (closeEvent != null)
            {
                screen.AddHandler(closeEvent, new RoutedEventHandler((sender, e) => window.Close()));
            }
            window.Closed += (sender, e) => Cleanup(screen);
            window.Show();
            return window;
        }

        /// <summary>
        /// Cleans up the outermost OurBaseUserControls of an element's logical tree, the element
        /// itself or those inside its panels; each cleans up its own children.
        /// </summary>
        private static void Cleanup(object element)
        {
            if (element is OurBaseUserControl control)
            {
                control.Cleanup();
            }
            else if (element is DependencyObject dependencyObject)
            {
                foreach (object child in LogicalTreeHelper.GetChildren(dependencyObject))
                {
                    Cleanup(child);
                }
            }
        }

        private void OpenPatient(object sender, RoutedEventArgs e)
        {
            txtPatientId.Text = ((OpenPatientRoutedEventArgs)e).PatientId.ToString();
            Activate();
        }

        private void OpenResponsibleParty(object sender, RoutedEventArgs e)
        {
            ShowResponsibleParty(((OpenResponsiblePartyRoutedEventArgs)e).ResponsiblePartyId);
        }

        private void OpenProfessional(object sender, RoutedEventArgs e)
        {
            ShowProfessional(((OpenProfessionalRoutedEventArgs)e).ProfessionalId);
        }

        #region Patient

        private void NewPatient_Click(object sender, RoutedEventArgs e)
        {
            new WindowNewPatient { Owner = this }.ShowDialog();
        }

        private void Alerts_Click(object sender, RoutedEventArgs e)
        {
            int patientId = PatientId;
            var patient = CommManager<IPatientFolder>.Invoke("PatientFolder", client => client.GetPatientHeader(patientId));
            var alerts = CommManager<IPatientFolder>.Invoke("PatientFolder", client => client.GetAlerts(patientId, AlertType.AllActive));
            var stopSign = new StopSign(patient, alerts);
            var window = ShowScreen("Alerts", new Grid { Children = { stopSign } });
            stopSign.StopSignClosed += (closedSender, closedArgs) => window.Close();
        }

        private void Notepad_Click(object sender, RoutedEventArgs e)
        {
            var notepad = new NotepadViewerEditor { Mode = NotepadViewerEditorMode.Patient, AutoLoadData = true, PrimaryKey = PatientId };
            ShowScreen("Notepad", notepad, notepad.Save);
        }

        private void PatientFingerprint_Click(object sender, RoutedEventArgs e)
        {
            int patientId = PatientId;
            var patientInfo = CommManager<IPatientFolder>.Invoke("PatientFolder", client => client.GetPatientInfo(patientId));
            ShowScreen("Patient fingerprint", new FingerprintStoredIndicator { DataContext = patientInfo, LinkId = patientId, BaseId = (int)Enumerators.PrintBase.PatientOperator });
        }

        private void MelsaFen_Click(object sender, RoutedEventArgs e)
        {
            StartMelsaFen(Globals.OperatorId.ToString());
        }

        private void MelsaFenReport_Click(object sender, RoutedEventArgs e)
        {
            StartMelsaFen("REPORT");
        }

        /// <summary>
        /// Starts MelsaFen from its folder beside this program with the arguments its App reads: primary code,
        /// trace file, user id or REPORT, imaging path, this program's IPC pipe name, patient id.
        /// </summary>
        private void StartMelsaFen(string userIdOrReport)
        {
            int patientId = PatientId;
            string primaryCode = CommManager<IPatient>.Invoke("Patient", client => client.GetPrimaryCode(patientId));
            var arguments = new[] { primaryCode, txtTraceFile.Text, userIdOrReport, Globals.Data.ImagingDataAccess.ImageCachePath, IpcHost.Default.ServiceName, patientId.ToString() };
            // MelsaFen runs in its own folder: it loads LEADTOOLS from Leadtools\x64 or x86 below
            // its working folder after removing any copies beside it.
            string melsaFenFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelsaFen");
            var startInfo = new ProcessStartInfo(Path.Combine(melsaFenFolder, "MelsaFen.exe"), string.Join(" ", arguments.Select(argument => "\"" + (argument ?? string.Empty).TrimEnd('\\') + "\""))) { WorkingDirectory = melsaFenFolder };
            Globals.ChildProcessesAdd(Process.Start(startInfo));
        }

        #endregion Patient

        #region Contract

        private LedgerAccount LoadContract()
        {
            int contractId = ContractId;
            return CommManager<IFinancial>.Invoke("Financial", client => client.GetLedgerAccount(contractId, true));
        }

        /// <summary>
        /// The patient's contracts, with the given contract in place of its own entry.
        /// </summary>
        private List<LedgerAccount> LoadPatientContracts(LedgerAccount contract)
        {
            return CommManager<IFinancial>.Invoke("Financial", client => client.GetLedgerAccountsByPatientId(contract.PatientId))
                .Select(other => other.ContractId == contract.ContractId ? contract : other).ToList();
        }

        /// <summary>
        /// The contract's group (the contracts whose allocations make up one fee), each with its
        /// transactions.
        /// </summary>
        private List<LedgerAccount> LoadContractGroup(LedgerAccount contract)
        {
            return LoadPatientContracts(contract).Where(other => other.ContractGroupId == contract.ContractGroupId)
                .Select(other => other == contract ? contract : CommManager<IFinancial>.Invoke("Financial", client => client.GetLedgerAccount(other.ContractId, true))).ToList();
        }

        private void ContractStructure_Click(object sender, RoutedEventArgs e)
        {
            var contract = LoadContract();
            ShowScreen("Contract fees and allocation", new ContractStructureEditor { Contracts = LoadContractGroup(contract), SelectedContract = contract }, null, ContractStructureEditor.CloseEvent);
        }

        private void ContractDetails_Click(object sender, RoutedEventArgs e)
        {
            var contract = LoadContract();
            ShowScreen("Contract details", new ContractDetailEditor { AllContracts = LoadPatientContracts(contract), Contract = contract }, null, ContractDetailEditor.CloseEvent);
        }

        private void ContractAllocation_Click(object sender, RoutedEventArgs e)
        {
            var contract = LoadContract();
            ShowScreen("Contract allocations", new ContractAllocationViewer { Contracts = LoadContractGroup(contract), SelectedContract = contract });
        }

        private void ContractTimeLine_Click(object sender, RoutedEventArgs e)
        {
            ShowScreen("Contract time line", new ContractTimeLineViewer { Contract = LoadContract() });
        }

        /// <summary>
        /// The patient's contract proposals, one editor a proposed contract. The editors raise
        /// apply and delete for the host, which passes them to the financial contract.
        /// </summary>
        private void ContractProposals_Click(object sender, RoutedEventArgs e)
        {
            int patientId = PatientId;
            var editors = new StackPanel();
            foreach (var group in CommManager<IFinancial>.Invoke("Financial", client => client.GetContractProposals(patientId)).GroupBy(proposal => proposal.GroupId))
            {
                editors.Children.Add(new ProposedSingleContractGroupEditor
                {
                    ProposedContractGroup = new ProposedContractGroup
                    {
                        Description = group.First().Description,
                        ContractAmount = group.GroupBy(proposal => proposal.ResPartyInsuranceHash).Sum(member => member.First().AllocatedAmount.Amount),
                        Proposals = group.ToList()
                    }
                });
            }
            var window = ShowScreen("Contract proposals", new ScrollViewer { Content = editors }, () =>
            {
                var proposals = editors.Children.OfType<ProposedSingleContractGroupEditor>().SelectMany(editor => editor.ProposedContractGroup.Proposals).ToList();
                CommManager<IFinancial>.Invoke("Financial", client => client.SaveContractProposals(proposals));
            });
            editors.AddHandler(ProposedSingleContractGroupEditor.DeleteProposalEvent, new RoutedEventHandler((deleteSender, deleteArgs) =>
            {
                var proposals = new List<ContractProposal> { ((DeleteProposalEventArgs)deleteArgs).ProposalToDelete };
                CommManager<IFinancial>.Invoke("Financial", client => client.DeleteContractProposals(proposals));
            }));
            editors.AddHandler(ProposedSingleContractGroupEditor.DeleteProposalMemberEvent, new RoutedEventHandler((deleteSender, deleteArgs) =>
            {
                var proposals = ((DeleteProposalMemberEventArgs)deleteArgs).ProposalsToDelete;
                CommManager<IFinancial>.Invoke("Financial", client => client.DeleteContractProposals(proposals));
            }));
            editors.AddHandler(ProposedSingleContractGroupEditor.ApplyProposalEvent, new RoutedEventHandler((applySender, applyArgs) =>
            {
                var proposals = ((ApplyProposalEventArgs)applyArgs).ProposalsToApply;
                CommManager<IFinancial>.Invoke("Financial", client => client.CreateContractFromProposals(proposals));
                window.Close();
            }));
        }

        #endregion Contract

        #region People

        private void ResponsibleParty_Click(object sender, RoutedEventArgs e)
        {
            ShowResponsibleParty(ResponsiblePartyId);
        }

        private void ShowResponsibleParty(int responsiblePartyId)
        {
            var responsibleParty = CommManager<IResponsibleParty>.Invoke("ResponsibleParty", client => client.GetResponsiblePartyHeader(responsiblePartyId));
            ShowScreen("Responsible party", new StackPanel
            {
                Children =
                {
                    new ResponsiblePartyBiographical { ResponsibleParty = responsibleParty },
                    new ResponsiblePartyFinancialDefault { ResponsibleParty = responsibleParty },
                    new ResponsiblePartyFamilyList { ResponsibleParty = responsibleParty }
                }
            });
        }

        private void NewResponsibleParty_Click(object sender, RoutedEventArgs e)
        {
            int patientId = PatientId;
            var window = patientId > 0 ? new WindowNewResponsibleParty(CommManager<IPatientFolder>.Invoke("PatientFolder", client => client.GetPatientInfo(patientId))) : new WindowNewResponsibleParty();
            window.Owner = this;
            if (window.ShowDialog() == true)
            {
                txtResponsiblePartyId.Text = window.NewResponsibleParty.Id.ToString();
            }
        }

        private void Professional_Click(object sender, RoutedEventArgs e)
        {
            ShowProfessional(ProfessionalId);
        }

        private void ShowProfessional(int professionalId)
        {
            var professional = CommManager<IProfessional>.Invoke("Professional", client => client.GetProfessionalHeader(professionalId));
            ShowScreen("Professional", new ProfessionalBiographical { Professional = professional });
        }

        private void NewProfessional_Click(object sender, RoutedEventArgs e)
        {
            new WindowNewProfessional { Owner = this }.ShowDialog();
        }

        #endregion People

        #region Rewards

        private void RewardSetup_Click(object sender, RoutedEventArgs e)
        {
            var setup = new PatientRewardSetup { DataAdapter = new EdgePatientRewardDataAdapter() };
            setup.Load();
            ShowScreen("Patient rewards", setup, setup.Save);
        }

        private void RewardPoints_Click(object sender, RoutedEventArgs e)
        {
            new AddPointsBySubgroupWindow { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// A swiped reward card makes its patient the main window's patient.
        /// </summary>
        private void RewardCard_Click(object sender, RoutedEventArgs e)
        {
            var swipe = new CardSwipeWindow { Owner = this, LabelText = "Swipe the patient's reward card." };
            if (swipe.ShowDialog() == true)
            {
                var patientIds = new EdgePatientRewardDataAdapter().GetPatientIdsByCardNumber(swipe.InputText);
                txtPatientId.Text = patientIds.Count > 0 ? patientIds[0].ToString() : string.Empty;
            }
        }

        #endregion Rewards

        #region Office

        private void Stacks_Click(object sender, RoutedEventArgs e)
        {
            ShowScreen("Stacks", new StacksViewer());
        }

        /// <summary>
        /// A new office calendar appointment for the operator, saved through the office calendar
        /// contract.
        /// </summary>
        private void OfficeCalendar_Click(object sender, RoutedEventArgs e)
        {
            DateTime start = DateTime.Now.RoundToNextHalfHour();
            var window = new EditAppointmentWindow { Owner = this, OriginalAppointment = new Appointment { StartTime = start, EndTime = start.AddMinutes(30) } };
            if (window.ShowDialog() == true && !window.DeleteRequested)
            {
                var appointment = window.AppointmentToEdit;
                bool isAllDay = appointment.StartTime == appointment.StartTime.Date && appointment.EndTime == appointment.EndTime.Date;
                Employee.SaveOfficeAppointment(Globals.OperatorId, 0, 0, 0, appointment.StartTime, appointment.EndTime, isAllDay, appointment.Description, appointment.Subject, string.Empty);
            }
        }

        private void NewTask_Click(object sender, RoutedEventArgs e)
        {
            var self = Globals.Data.Operators.Find(op => op.Id == Globals.OperatorId);
            var window = new TaskEditorWindow(new Task { Creator = self, AssignedTo = self, EntryDate = DateTimeOffset.Now }) { Owner = this };
            window.ShowDialog();
            if (window.SaveRequested)
            {
                var task = window.Task;
                CommManager<ITasks>.Invoke("Tasks", client => client.SaveTask(task));
            }
        }

        private void TimeClock_Click(object sender, RoutedEventArgs e)
        {
            ShowScreen("Time clock", new StatusDisplay { InitialOperatorId = Globals.OperatorId });
        }

        #endregion Office

        #region Messaging

        private void NewReminderMessage_Click(object sender, RoutedEventArgs e)
        {
            new WindowNewMessage { Owner = this }.ShowDialog();
        }

        private void FormEmail_Click(object sender, RoutedEventArgs e)
        {
            var settings = CommManager<ISystemData>.Invoke("SystemData", client => client.GetFormEmailClientSettings());
            ShowScreen("Form email", new FormEmailEditor { FormEmailClientSettings = settings });
        }

        #endregion Messaging

        #region Options

        private void Security_Click(object sender, RoutedEventArgs e)
        {
            ShowScreen("Security", new SecurityEditor { SecurityModel = Globals.SecurityModel, IsModelReadOnly = true });
        }

        /// <summary>
        /// Another operator signs in, and that operator's rights are shown.
        /// </summary>
        private void OtherOperatorSecurity_Click(object sender, RoutedEventArgs e)
        {
            var securityModel = WindowGetSecurity.GetSecurity(out int operatorId);
            if (securityModel != null)
            {
                ShowScreen("Security", new SecurityEditor { SecurityModel = securityModel, IsModelReadOnly = true });
            }
        }

        private void OperatorFingerprint_Click(object sender, RoutedEventArgs e)
        {
            var applet = new AcquireFingerprintApplet { Owner = this, LinkId = Globals.OperatorId, BaseId = (int)Enumerators.PrintBase.OperatorOperator };
            applet.ShowDialog();
            if (applet.DriverFailure)
            {
                MessageBox.Show("No fingerprint reader was found.", "Operator fingerprint", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void ChangePassword_Click(object sender, RoutedEventArgs e)
        {
            int.TryParse(Globals.Data.GetSystemData("MinimumPasswordLength"), out int minimumPasswordLength);
            new WindowChangePassword(Globals.OperatorId, Globals.OperatorName, true, minimumPasswordLength) { Owner = this }.ShowDialog();
        }

        private void LoginServers_Click(object sender, RoutedEventArgs e)
        {
            new WindowEditLoginServers { Owner = this }.ShowDialog();
        }

        private void Options_Click(object sender, RoutedEventArgs e)
        {
            new WindowOptions { Owner = this }.ShowDialog();
        }

        private void RibbonOptions_Click(object sender, RoutedEventArgs e)
        {
            new WindowRibbonOptions("PageHomeRibbonOptions", ribbon) { Owner = this }.ShowDialog();
        }

        #endregion Options
    }
}
