/*
 * Base class for editor pages that fetch and save editor data through the "Editors" service and
 * gate their first load behind a security check. When the page's Loaded event fires, LoadPageData
 * runs the authentication logic, which may consult the ParentPage and cache its answer per page.
 * Depending on the resulting access mode, it either shows the page and calls the overridable Load,
 * or leaves the page collapsed with a warning header. Most public Get methods start asynchronous
 * calls whose results go to Return callbacks with the page's Dispatcher, while Save methods call
 * the service synchronously. Subclasses hook in through virtual methods such as
 * GetPageAuthentication, Load, SetReadOnly, SetActiveObject and OnQueryIsChanged.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Dorvolor.Client;
using Dorvolor.Client.Controls;
using Dorvolor.Client.Helpers;
using Dorvolor.Client.UIController;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.Interfaces;
using Dorvolor.Server.PresentationLayer;
using Class = Dorvolor.DataTypes.Entities.Class;
using GridTemplate = Dorvolor.DataTypes.Entities.GridTemplate;
using OperatoryView = Dorvolor.DataTypes.Entities.OperatoryView;
using Status = Dorvolor.DataTypes.Entities.Status;
using ContractTemplate = Dorvolor.DataTypes.DataClasses.ContractTemplate;
using Window = System.Windows.Window;

#endregion

namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class OurBaseEditorPage : OurBasePage
    {
        /// <summary>
        /// Set the first time LoadPageData gets past the login check, so later Loaded events skip
        /// Load unless NeedsRefreshed is set. It is set before the load runs, so a load that throws
        /// is not retried on its own.
        /// </summary>
        private bool _loaded;

        public OurBaseEditorPage() : base()
        {
            // WPF can raise Loaded more than once, for example when the page is re-added to the
            // visual tree. Each time, LoadPageData runs again, and _loaded decides whether the
            // full load repeats.
            this.Loaded += OurBaseEditorPage_Loaded;
        }

        #region Properties
        public object ActiveObject
        {
            get;
            set;
        }

        protected List<EntityStateHelper> EntitySnapShot
        {
            get;
            set;
        }
        
        public int? InitialSelectionId
        {
            get;
            set;
        }

        public bool IsAuthenticationRequired
        {
            get;
            set;
        }

        public bool RequireAdditionalAuthentication
        {
            get;
            set;
        }

        private bool _isChanged;

        /// <summary>
        /// Reports true if the flag was set to true; otherwise it asks OnQueryIsChanged, so a
        /// subclass can detect edits itself. Setting true always wins, and setting false hands the
        /// answer back to the override. With no override, the base OnQueryIsChanged returns the
        /// same false flag.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return _isChanged ? _isChanged : OnQueryIsChanged();
            }
            set
            {
                _isChanged = value;
            }
        }

        public bool IsReadOnlyAllowed
        {
            get;
            set;
        }

        public bool NeedsRefreshed
        {
            get;
            set;
        }

        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                this.SetValue(IsReadOnlyProperty, value);
            }
        }

        /// <summary>
        /// Changes are forwarded to the virtual OnIsReadOnlyChanged. LoadPageData sets this to
        /// false before each authenticated load and sets it to true when the page is opened in
        /// read-only mode.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly",
            typeof(bool), typeof(OurBaseEditorPage),
            new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));

        /// <summary>
        /// The direct cast is valid because the metadata is registered only for OurBaseEditorPage.
        /// </summary>
        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurBaseEditorPage)d).OnIsReadOnlyChanged(e);
        }

        public string HeaderMessage
        {
            get
            {
                return (string)GetValue(HeaderMessageProperty);
            }
            set
            {
                this.SetValue(HeaderMessageProperty, value);
            }
        }

        public static readonly DependencyProperty HeaderMessageProperty = DependencyProperty.Register("HeaderMessage", typeof(string),
            typeof(OurBaseEditorPage), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Supplies the AuthenticatedPages cache and the authentication calls that LoadPageData
        /// uses. Without it, an authenticated page stays collapsed and Load is never called.
        /// </summary>
        public EditorParentPage ParentPage
        {
            get
            {
                return (EditorParentPage)GetValue(ParentPageProperty);
            }
            set
            {
                this.SetValue(ParentPageProperty, value);
            }
        }

        public static readonly DependencyProperty ParentPageProperty =
            DependencyProperty.Register("ParentPage", typeof(EditorParentPage), typeof(OurBaseEditorPage), new FrameworkPropertyMetadata(null));

        public string StatusMessage
        {
            get
            {
                return (string)GetValue(StatusMessageProperty);
            }
            set
            {
                this.SetValue(StatusMessageProperty, value);
            }
        }

        public static readonly DependencyProperty StatusMessageProperty = DependencyProperty.Register("StatusMessage",
            typeof (string), typeof (OurBaseEditorPage), new UIPropertyMetadata(string.Empty));

        public bool DisplayInactiveItems
        {
            get
            {
                return (bool)GetValue(DisplayInactiveItemsProperty);
            }
            set
            {
                this.SetValue(DisplayInactiveItemsProperty, value);
            }
        }


        /// <summary>
        /// Because the value is registered with Inherits, it flows to descendant elements in the
        /// element tree. Any nested OurBaseEditorPage therefore gets the change callback too.
        /// </summary>
        public static readonly DependencyProperty DisplayInactiveItemsProperty =
            DependencyProperty.Register("DisplayInactiveItems", typeof(bool), typeof(OurBaseEditorPage),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, OnDisplayInactiveItemsPropertyChanged));

        private static void OnDisplayInactiveItemsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The as-cast with a null check lets descendants of other types that receive the
            // inherited value pass through without an exception.
            OurBaseEditorPage editorPage = obj as OurBaseEditorPage;
            if (editorPage != null)
            {
                editorPage.OnDisplayInactiveChanged();
            }
        }

        public string Instructions
        {
            get
            {
                return (string)GetValue(InstructionsProperty);
            }
            set
            {
                this.SetValue(InstructionsProperty, value);
            }
        }

        public static readonly DependencyProperty InstructionsProperty = DependencyProperty.Register("Instructions",
            typeof (string), typeof (OurBaseEditorPage), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Read-only to outside callers. Only this class and subclasses can change it through the
        /// private key, and OnNavigatedTo and OnNavigatedAwayFrom do so.
        /// </summary>
        public bool HasNavigationFocus
        {
            get
            {
                return (bool)GetValue(HasNavigationFocusProperty);
            }
        }

        protected void SetHasNavigationFocus(bool value)
        {
            this.SetValue(HasNavigationFocusPropertyKey, value);
        }

        /// <summary>
        /// Holding the key privately is what keeps HasNavigationFocus read-only. The public
        /// HasNavigationFocusProperty below exposes the key's property only for reading and
        /// binding.
        /// </summary>
        private static readonly DependencyPropertyKey HasNavigationFocusPropertyKey = DependencyProperty.RegisterReadOnly("HasNavigationFocus",
            typeof(bool), typeof(OurBaseEditorPage), new FrameworkPropertyMetadata(false, OnHasNavigationFocusChanged));

        public static readonly DependencyProperty HasNavigationFocusProperty = HasNavigationFocusPropertyKey.DependencyProperty;

        private static void OnHasNavigationFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurBaseEditorPage)d).OnHasNavigationFocusChanged(e);
        }

        public Boolean HasErrors
        {
            get { return (Boolean)GetValue(HasErrorsProperty); }
            set { SetValue(HasErrorsProperty, value); }
        }

        public static readonly DependencyProperty HasErrorsProperty =
            DependencyProperty.Register("HasErrors", typeof(Boolean), typeof(OurBaseEditorPage), new FrameworkPropertyMetadata(false, OnHasErrorsChanged));

        private static void OnHasErrorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurBaseEditorPage)d).OnHasErrorsChanged(e);
        }

        /// <summary>
        /// Hook for subclasses, called after HasErrors changes value; the base does nothing.
        /// </summary>
        protected virtual void OnHasErrorsChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Raised by OnChangeEditorPage to ask a listener to move to another editor page type.
        /// </summary>
        public event EventHandler<ChangeEditorPageEventArgs> ChangeEditorPage;
        
        public virtual void Cleanup()
        {
        }

        /// <summary>
        /// Like the other Get methods, this does nothing when Globals.IsLoggedIn is false.
        /// Otherwise it starts an asynchronous call, and the result goes to the named Return
        /// callback with this page's Dispatcher.
        /// </summary>
        public void GetGridTemplateEntities()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetGridTemplateEntities(), this.ReturnGridTemplateEntities, this.Dispatcher);
            }
        }

        public void GetOperatoryViewColumns()
        {
        }

        public void GetProcedureClassEntities()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetProcedureClassEntities(), this.ReturnProcedureClassEntities, this.Dispatcher);
            }
        }

        /// <summary>
        /// Save methods use the synchronous Invoke and receive no result. When no one is logged in
        /// they return without contacting the service and without any error.
        /// </summary>
        public void SaveGridTemplateEntities(List<GridTemplate> templates)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveGridTemplateEntities(templates));
            }
        }

        public void SaveProcedureClassEntities(List<Class> classes)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveProcedureClassEntities(classes));
            }
        }

        public void GetStatusEntities()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetStatusEntities(), this.ReturnStatusEntities, this.Dispatcher);
            }
        }

        public void SaveStatusEntities(List<Status> statuses)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveStatusEntities(statuses));
            }
        }

        public void GetWorkflowEntities()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetWorkflowEntities(), this.ReturnWorkflowEntities, this.Dispatcher);
            }
        }

        /// <summary>
        /// This request is issued with no Globals.IsLoggedIn check.
        /// </summary>
        public void GetProcedureTypes()
        {
            CommManager<IEditors>.InvokeAsync("Editors", client => client.GetProcedureTypes(), this.ReturnProcedureTypes, this.Dispatcher);
        }

        public void GetTxStylesEntities(bool plan)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetTxStylesEntities(plan), this.ReturnTxStylesEntities, this.Dispatcher);
            }
        }

        /// <summary>
        /// The flag picks the service call: GetTxListsEntities when inactive lists are wanted,
        /// GetTxListsEntitiesActive otherwise. Both results go to the same ReturnTxListsEntities
        /// callback.
        /// </summary>
        public void GetTxListsEntities(bool includeInactive)
        {
            if (includeInactive)
            {
                if (Globals.IsLoggedIn)
                {
                    CommManager<IEditors>.InvokeAsync("Editors", client => client.GetTxListsEntities(), this.ReturnTxListsEntities, this.Dispatcher);
                }
            }
            else
            {
                if (Globals.IsLoggedIn)
                {
                    CommManager<IEditors>.InvokeAsync("Editors", client => client.GetTxListsEntitiesActive(), this.ReturnTxListsEntities, this.Dispatcher);
                }
            }
        }

        public void SaveTxListsEntities(List<TxList> lists)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveTxListsEntities(lists));
            }
        }

        public void SaveTxStylesEntities(List<TxStyle> styles)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveTxStylesEntities(styles));
            }
        }

        public void SaveOperatoryViewEntities(List<OperatoryView> views)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveOperatoryViewEntities(views));
            }
        }

        public void SaveProcedures(List<EditorProcedure> procedures)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveProcedures(procedures));
            }
        }
        public void SaveContractTemplates(List<ContractTemplate> templates)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveContractTemplates(templates));
            }
        }

        public void GetProceduresForEditor()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetProceduresForEditor(), this.ReturnProceduresForEditor, this.Dispatcher);
            }
        }

        public void GetSecurityModelsForEditor()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetSecurityModelsForEditor(), this.ReturnSecurityModels, this.Dispatcher);
            }
        }

        /// <summary>
        /// Uses a different service call from GetSecurityModelsForEditor but delivers to the same
        /// ReturnSecurityModels callback, so the callback cannot tell which request produced the
        /// data.
        /// </summary>
        public void GetSecurityModelsForEditor_Ex()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetSecurityModelsForEditor_Ex(), this.ReturnSecurityModels, this.Dispatcher);
            }
        }

        public void SaveSecurityModels(List<EditorSecurity> models)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveSecurityModels(models));
            }
        }

        public void GetProcedureGroupsForEditor()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetProcedureGroupsForEditor(), this.ReturnProcedureGroups, this.Dispatcher);
            }
        }

        public void SaveProcedureGroups(List<EditorProcedureGroup> procedureGroups)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SaveProcedureGroups(procedureGroups));
            }
        }

        public void GetPaymentAccounts()
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.InvokeAsync("Editors", client => client.GetPaymentAccounts(), this.ReturnPaymentAccounts, this.Dispatcher);
            }
        }

        public void SavePaymentAccounts(List<PaymentAccount> accounts)
        {
            if (Globals.IsLoggedIn)
            {
                CommManager<IEditors>.Invoke("Editors", client => client.SavePaymentAccounts(accounts));
            }
        }

        /// <summary>
        /// Base validation always passes; subclasses override to block saving or navigation on
        /// their own rules.
        /// </summary>
        public virtual bool IsPageValid()
        {
            return true;
        }

        /// <summary>
        /// Called from the Loaded handler. Does nothing at all when no one is logged in, not even
        /// SetActiveObject, and leaves _loaded false so a later call can load.
        /// </summary>
        public void LoadPageData()
        {
            if(!Globals.IsLoggedIn)
            {
                return;
            }
            // The full load runs on the first call or when NeedsRefreshed was set. Otherwise the
            // call only reaches SetActiveObject at the end.
            if (!_loaded || NeedsRefreshed)
            {
                _loaded = true;
                try
                {
                    if (IsAuthenticationRequired)
                    {
                        // The page is hidden before checking rights and becomes visible only once
                        // access is granted, so denied content never shows.
                        this.Visibility = Visibility.Collapsed;
                        if (ParentPage != null)
                        {
                            // Clears any read-only state from an earlier load before rights are
                            // decided again.
                            IsReadOnly = false;
                            // The global model is a starting point. For a page that needs a check,
                            // it is replaced below by the model the parent page returns.
                            EdgeSecurityModel securityModels = Globals.SecurityModel ?? new EdgeSecurityModel();
                            EdgeSecurityMode editorSecurityModel = GetPageAuthentication(securityModels);
                            // Don't bother checking for editor security if the security model is
                            // Full access.

                            bool suppressAuthentication = RequireAdditionalAuthentication == false &&
                                                          (editorSecurityModel == EdgeSecurityMode.FullAccess ||
                                                           ((editorSecurityModel == EdgeSecurityMode.ReadOnly) &&
                                                            IsReadOnlyAllowed));
                            if (!suppressAuthentication)
                            {
                                // See if we have already authenthicated the page if not get the security
                                // model for the page and ask server to authenthicate the page
                                if (ParentPage.AuthenticatedPages.ContainsKey(this))
                                {
                                    securityModels = ParentPage.AuthenticatedPages[this];
                                }
                                else
                                {
                                    // Clears the parent's editor authentication before asking for
                                    // a new one, so GetAuthenticationForEditors does not start
                                    // from a model set for a previous page.
                                    ParentPage.SetAuthenticationForEditors(null);
                                    securityModels = ParentPage.GetAuthenticationForEditors();
                                    ParentPage.AuthenticatedPages[this] = securityModels;
                                }
                                // The mode is computed again from the returned model; the decision
                                // below uses this result, not the one from the global model.
                                editorSecurityModel = GetPageAuthentication(securityModels);
                            }
                            else
                            {
                                // When no check is needed, the parent is given the global model
                                // directly.
                                ParentPage.SetAuthenticationForEditors(securityModels);
                            }

                            // Undefined is treated like NoAccess. ReadOnly counts as denied when
                            // the page does not allow read-only use. In these cases the page stays
                            // collapsed and only the header warning is set.
                            if ((editorSecurityModel == EdgeSecurityMode.NoAccess) || (editorSecurityModel == EdgeSecurityMode.Undefined) || ((editorSecurityModel == EdgeSecurityMode.ReadOnly) && !IsReadOnlyAllowed))
                            {
                                HeaderMessage = Messages.InsufficientRightsWarningMessage;
                            }
                            else
                            {
                                this.Visibility = Visibility.Visible;
                                // Load runs before read-only mode is applied, so SetReadOnly sees
                                // controls that Load has already filled.
                                Load();
                                if ((editorSecurityModel == EdgeSecurityMode.ReadOnly) && IsReadOnlyAllowed)
                                {
                                    IsReadOnly = true;
                                    HeaderMessage = Messages.ReadOnly;
                                    SetReadOnly();
                                }

                            }
                        }
                    }
                    else
                    {
                        Load();
                    }
                }
                catch (Exception exc)
                {
                    // Errors from authentication or Load are passed to the exception manager
                    // instead of propagating out of the Loaded event. Execution then goes on to
                    // clear NeedsRefreshed and call SetActiveObject.
                    ExceptionManager.HandleClientException(exc, true, true);
                }
                // Cleared even after a failure, so one refresh request causes at most one reload.
                NeedsRefreshed = false;
            }
            SetActiveObject();
        }

        public virtual void OnCorrespondenceScanned()
        {
        }

        /// <summary>
        /// Subclasses map the security model to this page's access mode. The base grants
        /// FullAccess, which makes authentication a no-op unless RequireAdditionalAuthentication is
        /// set.
        /// </summary>
        protected virtual EdgeSecurityMode GetPageAuthentication(EdgeSecurityModel securityModel)
        {
            return EdgeSecurityMode.FullAccess;
        }

        protected virtual void Load()
        {
        }

        public virtual void OnNavigatedAwayFrom()
        {
            SetHasNavigationFocus(false);
        }

        public virtual void OnNavigatedTo()
        {
            SetHasNavigationFocus(true);
        }

        /// <summary>
        /// Does nothing when no handler is attached. The helper object is passed along as
        /// NavigateInstanceObject for the page being opened.
        /// </summary>
        protected void OnChangeEditorPage(Type pageTypeToNavigate, object navigationHelperObject)
        {
            if (this.ChangeEditorPage != null)
            {
                this.ChangeEditorPage(this, new ChangeEditorPageEventArgs() { NavigateInstanceObject = navigationHelperObject, PageToNavigate = pageTypeToNavigate });
            }
        }

        protected virtual void OnDisplayInactiveChanged()
        {
        }

        protected virtual void OnIsReadOnlyChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Base answer for IsChanged when the flag is false. Overrides can compare current data
        /// with a saved state instead.
        /// </summary>
        protected virtual bool OnQueryIsChanged()
        {
            return _isChanged;
        }

        public virtual void Save()
        {
        }

        /// <summary>
        /// Called at the end of every LoadPageData that passes the login check, whether or not the
        /// full load ran.
        /// </summary>
        protected virtual void SetActiveObject()
        {
        }

        /// <summary>
        /// Called only after Load, when the page's mode is ReadOnly and IsReadOnlyAllowed is true.
        /// </summary>
        protected virtual void SetReadOnly()
        {
        }
        #endregion Methods

        private void OurBaseEditorPage_Loaded(object sender, RoutedEventArgs e)
        {
            LoadPageData();
        }

        protected virtual void OnHasNavigationFocusChanged(DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
