/*
 * Defines application-wide bubbling routed events and, for each one, a set of three static
 * helpers. An Add and a Remove method attach or detach a RoutedEventHandler on an element through
 * RoutedEventHelper. A Raise method builds the event's argument object, stamps it with the
 * matching RoutedEvent and hands it to RoutedEventHelper.RaiseEvent. Data goes from the Raise
 * caller's parameters into a typed args object, travels from the target up to ancestors that added
 * handlers, and comes back to the caller as the returned args instance. Every handler is declared
 * as RoutedEventHandler, so it must cast the received args to the concrete type the matching Raise
 * method creates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Dorvolor.Client.Controls.ClientControls.Helpers;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.EventArguments;
using Dorvolor.DataTypes.ReportSettings;

namespace Dorvolor.Client.Controls.ClientControls
{
	/// <summary>
	/// Holds no instance state; its only state is the RoutedEvent identifiers below, each
	/// registered once in a static readonly field initializer with this class as owner type. WPF
	/// rejects a second registration of the same name for the same owner type, so each name string
	/// passed to RegisterRoutedEvent must stay unique within this class.
	/// </summary>
	public static class OurRoutedEventManager
	{
		#region OurEvents

		/// <summary>
		/// Bubble routing starts the event at the element given to the Raise method and then visits
		/// each ancestor in turn. A handler added on a high-level container therefore catches the
		/// event from any descendant control.
		/// </summary>
		public static readonly RoutedEvent ScanInsuranceCorrespondenceEvent =
		EventManager.RegisterRoutedEvent("ScanInsuranceCorrespondence", RoutingStrategy.Bubble,
		                                 typeof (RoutedEventHandler), typeof (OurRoutedEventManager));

		public static void AddScanInsuranceCorrespondenceHandler(DependencyObject element, RoutedEventHandler handler)
		{
			// The handler receives plain RoutedEventArgs and must cast them to
			// RoutedEventArgs<bool, int> to read the flag and the patient id built in the Raise
			// method below.
			RoutedEventHelper.AddHandler(element, ScanInsuranceCorrespondenceEvent, handler);
		}

		public static void RemoveScanInsuranceCorrespondenceHandler(DependencyObject element, RoutedEventHandler handler)
		{
			// Uses the same ScanInsuranceCorrespondenceEvent identifier as the Add method above,
			// so a handler attached through that method is detached through this one.
			RoutedEventHelper.RemoveHandler(element, ScanInsuranceCorrespondenceEvent, handler);
		}

		public static RoutedEventArgs RaiseScanInsuranceCorrespondenceEvent(DependencyObject target,
		                                                                              bool displayUiIfRunning,
		                                                                              int patientId)
		{
			// A null target short-circuits: nothing is raised and the caller gets null instead of
			// args, so callers that read the result must check it for null.
			if (target == null)
				return null;

			// The payload order is (displayUiIfRunning, patientId), so a handler reads the bool
			// first and the int second. For example, passing true and 1234 yields
			// RoutedEventArgs<bool, int>(true, 1234).
			RoutedEventArgs args = new RoutedEventArgs<bool, int>(displayUiIfRunning, patientId);
			// Routing looks up handlers by this identifier, so it has to be assigned before the
			// RaiseEvent call.
			args.RoutedEvent = ScanInsuranceCorrespondenceEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			// Returns the same instance the handlers saw, so once RaiseEvent returns the caller
			// can read any state they changed on it, such as Handled.
			return args;
		}

		/// <summary>
		/// Raised with OpenOtherReferrerRoutedEventArgs, a dedicated args class, rather than one of
		/// the generic RoutedEventArgs types used by several other events here.
		/// </summary>
		public static readonly RoutedEvent OpenOtherReferrerEvent =
		EventManager.RegisterRoutedEvent("OpenOtherReferrer", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenOtherReferrerHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenOtherReferrerEvent, handler);
		}

		public static void RemoveOpenOtherReferrerHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenOtherReferrerEvent, handler);
		}

		public static OpenOtherReferrerRoutedEventArgs RaiseOpenOtherReferrerEvent(DependencyObject target,
		                                                                           int otherReferrerId)
		{
			// Unlike the scan-correspondence raiser, this method has no null check; target goes
			// straight to RoutedEventHelper.RaiseEvent. The return type is the concrete args
			// class, so callers need no cast to read the referrer id.
			OpenOtherReferrerRoutedEventArgs args = new OpenOtherReferrerRoutedEventArgs(otherReferrerId);
			args.RoutedEvent = OpenOtherReferrerEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		/// <summary>
		/// Follows the same pattern as the referrer event: a dedicated args class built from a
		/// single id.
		/// </summary>
		public static readonly RoutedEvent OpenProfessionalEvent =
		EventManager.RegisterRoutedEvent("OpenProfessional", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenProfessionalHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenProfessionalEvent, handler);
		}

		public static void RemoveOpenProfessionalHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenProfessionalEvent, handler);
		}

		public static OpenProfessionalRoutedEventArgs RaiseOpenProfessionalEvent(DependencyObject target, int professionalId)
		{
			// The three steps here are the same as in the other raisers: construct the typed args
			// from the id, assign the event identifier, then raise and return the instance.
			OpenProfessionalRoutedEventArgs args = new OpenProfessionalRoutedEventArgs(professionalId);
			args.RoutedEvent = OpenProfessionalEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		/// <summary>
		/// Its args class, OpenPatientRoutedEventArgs, is reused by RaiseOpenPostPaymentEvent. A
		/// handler cannot tell the two events apart by args type alone, so it must check
		/// args.RoutedEvent.
		/// </summary>
		public static readonly RoutedEvent OpenPatientEvent =
		EventManager.RegisterRoutedEvent("OpenPatient", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (OurRoutedEventManager));

		public static void AddOpenPatientHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenPatientEvent, handler);
		}

		public static void RemoveOpenPatientHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenPatientEvent, handler);
		}

		/// <summary>
		/// Only patientId is required. initialTab defaults to Home, and state and
		/// primaryCode default to null. Handlers must therefore accept a null State and a null
		/// PrimaryCode.
		/// </summary>
		public static OpenPatientRoutedEventArgs RaiseOpenPatientEvent(DependencyObject target, int patientId,
		                                                               PatientFolderSubPageType initialTab = PatientFolderSubPageType.Home,
																	   object state = null, string primaryCode = null)
		{
			// Properties are filled one by one after the parameterless constructor. Their order
			// does not matter, because nothing reads them until RaiseEvent below.
			OpenPatientRoutedEventArgs args = new OpenPatientRoutedEventArgs();
			args.PatientId = patientId;
			args.PrimaryCode = primaryCode;
			args.InitialTab = initialTab;
			args.State = state;
			args.RoutedEvent = OpenPatientEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		/// <summary>
		/// The payload is a single patient id carried as RoutedEventArgs&lt;int&gt;. This is the
		/// same shape used by several other events in this class.
		/// </summary>
		public static readonly RoutedEvent OpenRewardPointManagerEvent =
		EventManager.RegisterRoutedEvent("OpenRewardPointManager", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenRewardPointManagerHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenRewardPointManagerEvent, handler);
		}

		public static void RemoveOpenRewardPointManagerHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenRewardPointManagerEvent, handler);
		}

		public static RoutedEventArgs<int> RaiseOpenRewardPointManagerEvent(DependencyObject target, int patientId)
		{
			// The object initializer sets RoutedEvent right after construction, which has the same
			// effect as the separate assignment used in other raisers. The return type stays
			// generic, so callers can read the patient id without a cast.
			RoutedEventArgs<int> args = new RoutedEventArgs<int>(patientId) {RoutedEvent = OpenRewardPointManagerEvent};
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent OpenCorrespondenceHistoryEvent =
		EventManager.RegisterRoutedEvent("OpenCorrespondenceHistory", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenCorrespondenceHistoryHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenCorrespondenceHistoryEvent, handler);
		}

		public static void RemoveOpenCorrespondenceHistoryHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenCorrespondenceHistoryEvent, handler);
		}

		public static OpenCorrespondenceHistoryRoutedEventArgs RaiseOpenCorrespondenceHistoryEvent(DependencyObject target, int correspondenceHistoryId)
		{
			// Here the id goes in through a property setter rather than through the constructor.
			OpenCorrespondenceHistoryRoutedEventArgs args = new OpenCorrespondenceHistoryRoutedEventArgs();
		    args.CorrespondenceHistoryId = correspondenceHistoryId;
			args.RoutedEvent = OpenCorrespondenceHistoryEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		/// <summary>
		/// Carries the largest payload in this class on NewMessageRoutedEventArgs: recipients,
		/// message text, and patient and correspondence details.
		/// </summary>
		public static readonly RoutedEvent NewMessageEvent =
		EventManager.RegisterRoutedEvent("NewMessage", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddNewMessageHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, NewMessageEvent, handler);
		}

		public static void RemoveNewMessageHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, NewMessageEvent, handler);
		}

		public static NewMessageRoutedEventArgs RaiseNewMessageEvent(DependencyObject target, List<MessageOperator> recipients, string message, int patientId, string patientFullname, int correspondenceHistoryId, string correspondenceName)
		{
			// The constructor receives null, empty strings and zeros. C# runs the object
			// initializer after the constructor, so every property named in the initializer ends
			// up holding the corresponding method parameter rather than the constructor value.
			NewMessageRoutedEventArgs args = new NewMessageRoutedEventArgs(null, "", 0, "", 0, "") {Recipients = recipients, Message = message, PatientId = patientId, PatientFullname = patientFullname, CorrespondenceHistoryId = correspondenceHistoryId, CorrespondenceName = correspondenceName};

            // RoutedEvent is set separately after the initializer; it only needs to be in place
            // before RaiseEvent.
            args.RoutedEvent = NewMessageEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent OpenUserOptionsEvent =
		EventManager.RegisterRoutedEvent("OpenUserOptions", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenUserOptionsHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenUserOptionsEvent, handler);
		}

		public static void RemoveOpenUserOptionsHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenUserOptionsEvent, handler);
		}

		public static RoutedEventArgs RaiseOpenUserOptionsEvent(DependencyObject target)
		{
			// There is no payload: a plain RoutedEventArgs carries only the event identity, so
			// handlers react to the event itself.
			RoutedEventArgs args = new RoutedEventArgs {RoutedEvent = OpenUserOptionsEvent};
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent OpenResponsiblePartyEvent =
		EventManager.RegisterRoutedEvent("OpenResponsibleParty", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenResponsiblePartyHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenResponsiblePartyEvent, handler);
		}

		public static void RemoveOpenResponsiblePartyHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenResponsiblePartyEvent, handler);
		}

		public static OpenResponsiblePartyRoutedEventArgs RaiseOpenResponsiblePartyEvent(DependencyObject target, int responsiblePartyId)
		{
			// Uses a dedicated args class built from the responsible-party id, with no null check
			// on target, like the referrer and professional raisers.
			OpenResponsiblePartyRoutedEventArgs args = new OpenResponsiblePartyRoutedEventArgs(responsiblePartyId);
			args.RoutedEvent = OpenResponsiblePartyEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		/// <summary>
		/// Raised with OpenPatientRoutedEventArgs, the same args class as OpenPatientEvent, rather
		/// than a class of its own.
		/// </summary>
		public static readonly RoutedEvent OpenPostPaymentEvent =
		EventManager.RegisterRoutedEvent("OpenPostPayment", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenPostPaymentHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenPostPaymentEvent, handler);
		}

		public static void RemoveOpenPostPaymentHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenPostPaymentEvent, handler);
		}

		public static OpenPatientRoutedEventArgs RaiseOpenPostPaymentEvent(DependencyObject target, int patientId)
		{
			// Only PatientId is assigned; InitialTab, State and PrimaryCode keep whatever the
			// parameterless constructor leaves. A handler shared with OpenPatientEvent must
			// therefore not rely on the values RaiseOpenPatientEvent would pass.
			OpenPatientRoutedEventArgs args = new OpenPatientRoutedEventArgs {PatientId = patientId};
			args.RoutedEvent = OpenPostPaymentEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent RunReportEvent =
		EventManager.RegisterRoutedEvent("RunReport", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (OurRoutedEventManager));

		public static void AddRunReportHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, RunReportEvent, handler);
		}

		public static void RemoveRunReportHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, RunReportEvent, handler);
		}

		public static RunReportRoutedEventArgs RaiseRunReportEvent(DependencyObject target, string reportName,
		                                                           ReportSettings reportSettings, bool viewReportInitially)
		{
			// Report name, settings and the initial-view flag go to the constructor in that order.
			// There is no null check on target or reportSettings, so whatever the caller passes
			// reaches the args and the handlers.
			RunReportRoutedEventArgs args = new RunReportRoutedEventArgs(reportName, reportSettings, viewReportInitially);
			args.RoutedEvent = RunReportEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent NavigateToGotoLinkEvent =
		EventManager.RegisterRoutedEvent("NavigateToGotoLink", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddNavigateToGotoLinkHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, NavigateToGotoLinkEvent, handler);
		}

		public static void RemoveNavigateToGotoLinkHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, NavigateToGotoLinkEvent, handler);
		}

		public static GotoLinkEventArgs RaiseNavigateToGotoLinkEvent(DependencyObject target, GotoLinkEventArgs args)
		{
			// The caller builds the args and this method only stamps the event identity on them.
			// args must not be null, because this assignment dereferences it. The returned object
			// is the caller's own instance.
			args.RoutedEvent = NavigateToGotoLinkEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent OpenScheduleRecallEvent =
		EventManager.RegisterRoutedEvent("OpenScheduleRecall", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenScheduleRecallHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenScheduleRecallEvent, handler);
		}

		public static void RemoveOpenScheduleRecallHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenScheduleRecallEvent, handler);
		}

		public static RoutedEventArgs RaiseOpenScheduleRecallEvent(DependencyObject target, int patientId)
		{
			// The variable is typed as the base RoutedEventArgs, although the object is
			// RoutedEventArgs<int>. Handlers and callers must cast to the generic type to read the
			// patient id.
			RoutedEventArgs args = new RoutedEventArgs<int>(patientId);
			args.RoutedEvent = OpenScheduleRecallEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent GotoNextAppointmentEvent =
		EventManager.RegisterRoutedEvent("GotoNextAppointment", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
		                                 typeof(OurRoutedEventManager));

		public static void AddGotoNextAppointmentHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, GotoNextAppointmentEvent, handler);
		}

		public static void RemoveGotoNextAppointmentHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, GotoNextAppointmentEvent, handler);
		}

		public static RoutedEventArgs RaiseGotoNextAppointmentEvent(DependencyObject target, int patientId, NextAppointmentData nextAppointmentData)
		{
			// The payload is (patientId, nextAppointmentData) in that order. nextAppointmentData
			// is not checked, so a null value reaches handlers as it is.
			RoutedEventArgs args = new RoutedEventArgs<int, NextAppointmentData>(patientId, nextAppointmentData);
			args.RoutedEvent = GotoNextAppointmentEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent RunQuickAppointmentCardEvent =
		EventManager.RegisterRoutedEvent("RunQuickAppointmentCard", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddRunQuickAppointmentCardHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, RunQuickAppointmentCardEvent, handler);
		}

		public static void RemoveRunQuickAppointmentCardHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, RunQuickAppointmentCardEvent, handler);
		}

		public static RoutedEventArgs RaiseRunQuickAppointmentCardEvent(DependencyObject target, int patientId,
																		int appointmentId, bool schoolWorkExcuseOnly = false)
		{
			// For example, RaiseRunQuickAppointmentCardEvent(target, 42, 7) builds
			// RoutedEventArgs<int, int, bool>(42, 7, false), because the bool defaults to false
			// when the caller omits it.
			RoutedEventArgs args = new RoutedEventArgs<int, int, bool>(patientId, appointmentId, schoolWorkExcuseOnly);
			args.RoutedEvent = RunQuickAppointmentCardEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent RunQuickReceiptEvent =
		EventManager.RegisterRoutedEvent("RunQuickReceipt", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
		                                 typeof(OurRoutedEventManager));

		public static void AddRunQuickReceiptHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, RunQuickReceiptEvent, handler);
		}

		public static void RemoveRunQuickReceiptHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, RunQuickReceiptEvent, handler);
		}

		public static RoutedEventArgs RaiseRunQuickReceiptEvent(DependencyObject target, int transactionId, int patientId, bool printOnly)
		{
			// This has the same generic shape as the appointment-card event, RoutedEventArgs<int,
			// int, bool>, but the first int is the transaction id and the second is the patient
			// id. That puts patientId in the opposite position, so a handler must branch on
			// RoutedEvent before interpreting the ints.
			RoutedEventArgs args = new RoutedEventArgs<int, int, bool>(transactionId, patientId, printOnly);
			args.RoutedEvent = RunQuickReceiptEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent RunQuickReportEvent =
		EventManager.RegisterRoutedEvent("RunQuickReport", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddRunQuickReportHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, RunQuickReportEvent, handler);
		}

		public static void RemoveRunQuickReportHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, RunQuickReportEvent, handler);
		}

		public static RoutedEventArgs RaiseRunQuickReportEvent(DependencyObject target, QuickReport quickReport)
		{
			// The whole QuickReport object is the single payload, which handlers get through a
			// cast to RoutedEventArgs<QuickReport>.
			RoutedEventArgs args = new RoutedEventArgs<QuickReport>(quickReport);
			args.RoutedEvent = RunQuickReportEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent ActivePatientOnSchedulerEvent =
		EventManager.RegisterRoutedEvent("ActivePatientOnScheduler", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddActivePatientOnSchedulerHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, ActivePatientOnSchedulerEvent, handler);
		}

		public static void RemoveActivePatientOnSchedulerHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, ActivePatientOnSchedulerEvent, handler);
		}

		public static RoutedEventArgs RaiseActivePatientOnSchedulerEvent(DependencyObject target, int patientId)
		{
			// This has the same int-only payload as the schedule-recall, smart-scheduler and
			// refresh-patient events, so only the RoutedEvent identity tells these events apart.
			RoutedEventArgs args = new RoutedEventArgs<int>(patientId);
			args.RoutedEvent = ActivePatientOnSchedulerEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent OpenInvisalignEvent =
		EventManager.RegisterRoutedEvent("OpenInvisalign", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
		                                 typeof(OurRoutedEventManager));

		public static void AddOpenInvisalignHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenInvisalignEvent, handler);
		}

		public static void RemoveOpenInvisalignHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenInvisalignEvent, handler);
		}

		public static RoutedEventArgs RaiseOpenInvisalignEvent(DependencyObject target)
		{
			// There is no payload; like RaiseOpenUserOptionsEvent, the plain args only identify
			// the event.
			RoutedEventArgs args = new RoutedEventArgs {RoutedEvent = OpenInvisalignEvent};
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent OpenOrthoBancPatientLinkerEvent =
		EventManager.RegisterRoutedEvent("OpenOrthoBancPatientLinker", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOpenOrthoBancPatientLinkerHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OpenOrthoBancPatientLinkerEvent, handler);
		}

		public static void RemoveOpenOrthoBancPatientLinkerHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OpenOrthoBancPatientLinkerEvent, handler);
		}

		public static RoutedEventArgs RaiseOpenOrthoBancPatientLinkerEvent(DependencyObject target, PatientInfo patient)
		{
			// The PatientInfo object is wrapped as the only generic argument, and its content is
			// not checked here.
			RoutedEventArgs args = new RoutedEventArgs<PatientInfo>(patient) {RoutedEvent = OpenOrthoBancPatientLinkerEvent};
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		/// <summary>
		/// The registered name string ends in Event, unlike the other names in this class, which
		/// drop that suffix. Any code that matches the event by name must use this exact string.
		/// </summary>
		public static readonly RoutedEvent OrthoBancIntegrationEvent =
		EventManager.RegisterRoutedEvent("OrthoBancIntegrationEvent", RoutingStrategy.Bubble, typeof (RoutedEventHandler),
		                                 typeof (OurRoutedEventManager));

		public static void AddOrthoBancIntegrationEventHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, OrthoBancIntegrationEvent, handler);
		}

		public static void RemoveOrthoBancIntegrationEventHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, OrthoBancIntegrationEvent, handler);
		}

		public static RoutedEventArgs RaiseOrthoBancIntegrationEvent(DependencyObject target, OrthoBancIntegrationAction action, object[] parameters)
		{
			// Handlers receive (action, parameters) and must interpret the object array according
			// to the action value. Nothing here checks the array's length or element types, and a
			// null array reaches handlers unchanged.
			RoutedEventArgs args = new RoutedEventArgs<OrthoBancIntegrationAction, object[]>(action, parameters) {RoutedEvent = OrthoBancIntegrationEvent};
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

        public static readonly RoutedEvent OpenSmartSchedulerEvent =
        EventManager.RegisterRoutedEvent("OpenSmartScheduler", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                         typeof(OurRoutedEventManager));

        public static void AddOpenSmartSchedulerHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(element, OpenSmartSchedulerEvent, handler);
        }

        public static void RemoveOpenSmartSchedulerHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, OpenSmartSchedulerEvent, handler);
        }

        /// <summary>
        /// Declared internal, so only code in this assembly, or code granted access to its
        /// internals, can raise this event, while the Add and Remove methods stay public.
        /// </summary>
        internal static RoutedEventArgs RaiseOpenSmartSchedulerEvent(DependencyObject target, int patientId)
        {
            // As in the other guarded raisers, a null target yields null and no event is raised.
            if (target == null)
                return null;

            var args = new RoutedEventArgs<int> (patientId);
            args.RoutedEvent = OpenSmartSchedulerEvent;
            RoutedEventHelper.RaiseEvent(target, args);
            return args;
        }

	    public static readonly RoutedEvent GoToSchedulerDateEvent =
        EventManager.RegisterRoutedEvent("GoToSchedulerDate", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                         typeof(OurRoutedEventManager));
        
	    public static void AddGoToSchedulerDateHandler(DependencyObject element, RoutedEventHandler handler)
	    {
	        RoutedEventHelper.AddHandler(element, GoToSchedulerDateEvent, handler);
	    }

	    public static void RemoveGoToSchedulerDateHandler(DependencyObject element, RoutedEventHandler handler)
	    {
	        RoutedEventHelper.RemoveHandler(element, GoToSchedulerDateEvent, handler);
	    }

        public static RoutedEventArgs RaiseGoToSchedulerDateEvent(DependencyObject target, DateTime dateToDisplay, int appointmentId)
        {
            if (target == null)
                return null;

            // The payload order is (dateToDisplay, appointmentId). The DateTime is passed exactly
            // as given, with no change to its time part or Kind.
            var args = new RoutedEventArgs<DateTime, int>(dateToDisplay, appointmentId) { RoutedEvent = GoToSchedulerDateEvent };
            RoutedEventHelper.RaiseEvent(target, args);
            return args;
        }

        public static readonly RoutedEvent AfterProcessAppointmentEvent =
        EventManager.RegisterRoutedEvent("AfterProcessAppointment", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                         typeof(OurRoutedEventManager));

        public static void AddAfterProcessAppointmentHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(element, AfterProcessAppointmentEvent, handler);
        }

        public static void RemoveAfterProcessAppointmentHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, AfterProcessAppointmentEvent, handler);
        }

        public static RoutedEventArgs RaiseAfterProcessAppointmentEvent(DependencyObject target, int appointmentId, AppointmentStatusValue newStatus)
        {
            if (target == null)
                return null;

            // The payload is (appointmentId, newStatus), with the status as the
            // AppointmentStatusValue enumeration, so handlers can switch on it directly after
            // casting.
            var args = new RoutedEventArgs<int, AppointmentStatusValue>(appointmentId, newStatus) { RoutedEvent = AfterProcessAppointmentEvent };
            RoutedEventHelper.RaiseEvent(target, args);
            return args;
        }

        public static readonly RoutedEvent RefreshPatientEvent =
        EventManager.RegisterRoutedEvent("RefreshPatient", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                         typeof(OurRoutedEventManager));

        public static void AddRefreshPatientHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(element, RefreshPatientEvent, handler);
        }

        public static void RemoveRefreshPatientHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, RefreshPatientEvent, handler);
        }

        public static RoutedEventArgs RaiseRefreshPatientEvent(DependencyObject target, int patientId)
        {
            if (target == null)
                return null;

            // A null target returns null; otherwise the patient id is the only payload, in the
            // same shape as ActivePatientOnSchedulerEvent.
            var args = new RoutedEventArgs<int>(patientId) { RoutedEvent = RefreshPatientEvent };
            RoutedEventHelper.RaiseEvent(target, args);
            return args;
        }

        /// <summary>
        /// A catch-all event: instead of a dedicated RoutedEvent for each case, callers pass a
        /// GenericRoutedEventType value plus an untyped state object. Adding a new case therefore
        /// needs no new registration here.
        /// </summary>
        public static readonly RoutedEvent GenericRoutedEvent =
        EventManager.RegisterRoutedEvent("GenericRouted", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                         typeof(OurRoutedEventManager));

        public static void AddGenericRoutedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(element, GenericRoutedEvent, handler);
        }

        public static void RemoveGenericRoutedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, GenericRoutedEvent, handler);
        }

        public static RoutedEventArgs RaiseGenericRoutedEvent(DependencyObject target, GenericRoutedEventType type, object state)
        {
            if (target == null)
                return null;

            // Handlers must switch on the first payload item and cast state to whatever type that
            // case expects. A mismatched cast fails inside the handler, not here.
            var args = new RoutedEventArgs<GenericRoutedEventType, object>(type, state) { RoutedEvent = GenericRoutedEvent };
            RoutedEventHelper.RaiseEvent(target, args);
            return args;
        }

        public static readonly RoutedEvent ScanOfficeContactCorrespondenceEvent =
        EventManager.RegisterRoutedEvent("ScanOfficeContactCorrespondence", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                         typeof(OurRoutedEventManager));

		public static void AddScanOfficeContactCorrespondenceHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.AddHandler(element, ScanOfficeContactCorrespondenceEvent, handler);
		}

		public static void RemoveScanOfficeContactCorrespondenceHandler(DependencyObject element, RoutedEventHandler handler)
		{
			RoutedEventHelper.RemoveHandler(element, ScanOfficeContactCorrespondenceEvent, handler);
		}

		public static RoutedEventArgs RaiseScanOfficeContactCorrespondenceEvent(DependencyObject target, bool hideUi, int officeContactId)
		{
			if (target == null)
				return null;

			// The payload is (hideUi, officeContactId). The insurance scan event passes
			// displayUiIfRunning in the same first position, so the two bools mean different
			// things despite the identical RoutedEventArgs<bool, int> shape.
			RoutedEventArgs args = new RoutedEventArgs<bool, int>(hideUi, officeContactId) { RoutedEvent = ScanOfficeContactCorrespondenceEvent};
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		public static readonly RoutedEvent ApplyGridTemplateEvent =
        EventManager.RegisterRoutedEvent("ApplyGridTemplate", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
		                                 typeof(OurRoutedEventManager));

		public static void AddApplyGridTemplateHandler(DependencyObject element, RoutedEventHandler handler)
		{
		    RoutedEventHelper.AddHandler(element, ApplyGridTemplateEvent, handler);
		}

		public static void RemoveApplyGridTemplateHandler(DependencyObject element, RoutedEventHandler handler)
		{
		    RoutedEventHelper.RemoveHandler(element, ApplyGridTemplateEvent, handler);
		}

		public static RoutedEventArgs RaiseApplyGridTemplateEvent(DependencyObject target, GridTemplate template)
		{
			if (target == null)
				return null;

			// The GridTemplate is wrapped unchanged: a null template is still raised, and only a
			// null target short-circuits.
			var args = new RoutedEventArgs<GridTemplate>(template) { RoutedEvent = ApplyGridTemplateEvent };
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		#endregion
	}
}
