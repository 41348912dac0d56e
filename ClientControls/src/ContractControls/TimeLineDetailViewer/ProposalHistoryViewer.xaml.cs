/*
 * Shows the proposal history of the current contract by handing a list of ContractProposal to
 * proposalViewer. The list is loaded on Loaded, and again whenever Contract changes after loading.
 * A non-null Contract.ProposalHistory is used directly. Otherwise GetProposalHistory is called
 * asynchronously, and the returned list goes only to proposalViewer. Errors go to
 * ExceptionManager.HandleClientException.
 */
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using DevComponents.WpfRibbon;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls.TimeLineDetailViewer
{
    public partial class ProposalHistoryViewer : OurBaseTimeLineDetailControl
    {
        public ProposalHistoryViewer()
        {
            InitializeComponent();
            this.Loaded += ProposalHistoryViewer_Loaded;
        }

        private void ProposalHistoryViewer_Loaded(object sender, RoutedEventArgs e)
        {
            LoadProposals();
        }

        /// <summary>
        /// Before loading, the Loaded handler does the first load, so only later changes are
        /// handled here.
        /// </summary>
        protected override void OnContractChanged(DependencyPropertyChangedEventArgs e)
        {
            if (IsLoaded)
                LoadProposals();
        }

        #region Data Layer
        private void LoadProposals()
        {
            if (Contract == null)
                return;

            // A cached history, even an empty one, is shown without a server call.
            if (Contract.ProposalHistory != null)
            {
                proposalViewer.SetProposals(Contract.ProposalHistory);
                return;
            }

            //No caching so retrieve it.
            RetrieveProposals();
        }

        private void OnGetProposalHistoryReturned(object sender, AsyncInvokeEventArgs<List<ContractProposal>> returnArgs)
        {
            if (returnArgs.ErrorOccurred)
            {
                var exception = returnArgs.InvokeException;
                // The viewer keeps its previous proposals after the error is reported.
                ExceptionManager.HandleClientException(exception, true, true);
                return;
            }

            List<ContractProposal> proposals = returnArgs.Value;
            proposalViewer.SetProposals(proposals);
        }

        /// <summary>
        /// Assumes Contract is non-null; its only caller, LoadProposals, checks that first.
        /// </summary>
        private void RetrieveProposals()
        {
            // Copied to a local so the lambda keeps the id at call time, not a later value of the
            // Contract property.
            int contractId = Contract.ContractId;
            CommManager<IFinancial>.InvokeAsync("Financial",
                                           client => client.GetProposalHistory(contractId),
                                           OnGetProposalHistoryReturned,
                                           Dispatcher, null);
        }
        #endregion
    }
}
