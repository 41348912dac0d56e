/*
 * Serves as the client side's single static entry point for HR data: personnel records,
 * compensation, family and emergency details, photos, checklists, appointments and the office
 * calendar. Most methods forward their arguments to a presentation-layer service interface through
 * CommManager under an endpoint name such as "Operator" or "OfficeCalendar", usually narrowing
 * long ids to int, and return the service result as they get it. The rest run ADO.NET commands
 * directly against Global.ConnectStr, and each of them creates its own connection. The class holds
 * no fields, so calls can come in any order. The largest part is CheckAttendanceTime, which
 * validates a proposed clock-in/clock-out pair with up to seven lookups through three
 * CheckValidAttendanceTimeViewPoint overloads, each returning the tkaction it finds or -1, and
 * collects one text line for each rule that is broken.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.IO;
using Dorvolor;

using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.Client;
using static Dorvolor.Client.Globals;
using PresentationLayer = Dorvolor.Server.PresentationLayer;

namespace OurDataAccess.HumanResources
{
    /// <summary>
    /// Stateless static facade with no fields. Every method builds its own service call or SQL
    /// connection, so nothing needs to be initialised first and no method depends on another having
    /// run.
    /// </summary>
    public static class Employee
    {
        #region Timeclock

        /// <summary>
        /// Returns the text form of Data.SystemDateTime. No service or database call is made here.
        /// </summary>
        public static string GetServerDate()
        {
            return Data.SystemDateTime.ToString();
        }

        /// <summary>
        /// Forwards to GetOperatorsStartDate on the "Operator" endpoint and returns its string. No
        /// operator id is passed, so the call itself determines which operator the date belongs to.
        /// </summary>
        public static string GetOperatorsStartDate()
        {
            return CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.GetOperatorsStartDate());
        }


        /// <summary>
        /// Same pattern as GetOperatorsStartDate, calling GetOperatorsBirthday with no arguments.
        /// </summary>
        public static string GetOperatorsBirthday()
        {
            return CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.GetOperatorsBirthday());
        }

        #region Timeclock validation
        /// <summary>
        /// These values are compared directly with the integer tkaction column the lookups return,
        /// so ClockOut must stay 0 and ClockIn 1. The CheckFirst query also hard-codes tkaction=1
        /// for a clock in.
        /// </summary>
        private enum TKACTION
        {
            ClockOut = 0,
            ClockIn = 1
        }

        /// <summary>
        /// Chooses which neighbouring record a lookup inspects. CheckFirst is handled only by the
        /// single-date direction overload, where it ignores the action and asks whether any clock
        /// in precedes the date.
        /// </summary>
        private enum TKDIRECTION
        {
            CheckBefore,
            CheckAfter,
            CheckFirst
        }

        //MyDate = the clockin or clockout date. CheckValidAttendanceTime rely on this date to check the dates sooner or later.
        //MyDate2 = * When no check is to be made for current date, putting in the THE SAME date as MyDate.
        //* The MyDate would have to be clock in and the MyDate2 would have to be the clock out. Used when checking for creating a new timeclock record
        //because you are checking both entries at the same time. 
        //* A higher date would keep the normal MyDate as the date that is lesser than the assumed date (MyDate2). 
        //Useful for checking if a change date will keep it within the constraints of the previous or future attendance dates.
        public static string CheckAttendanceTime(DateTime TimeIn, DateTime TimeOut, long OPID, long ExcludedTKid1, long ExcludedTKid2)
        {
            // Compares TimeIn with TimeOut and takes one of three paths. In forward order (in
            // before out) it runs CheckBefore lookups; equal times add one message; reversed order
            // runs CheckAfter lookups. Each failed check appends a CRLF-terminated line, so the
            // result is empty only when every check passes. The two excluded ids let an edited
            // record pair leave itself out of the lookups.
            int compareTimeInTimeOut;
            string message = string.Empty;

            //really shouldn't need to pass in time in. It's should be always the first. That leaves
            //you only needing to care about time out. 
            compareTimeInTimeOut = DateTime.Compare(TimeIn, TimeOut);
            if (compareTimeInTimeOut < 0)
            {
                //Time in is valid. Continue with validating time out. 
                int result;

                TKACTION MyAction = TKACTION.ClockIn;
                //You have to send the desired ClockIn date (time) to make sure the future attendance date is not prior to the current clocked out 
                //TimeIn will be always dated prior to TimeOut
                TKDIRECTION MyDirection = TKDIRECTION.CheckBefore;
                // Single-date CheckBefore/ClockIn returns the action of the latest record strictly
                // before TimeIn. A 1 there means the proposed clock in would follow another clock
                // in with no clock out between. Example: records at 08:00 in and 12:00 out,
                // proposal 09:00 to 17:00. The latest record before 09:00 is the 08:00 clock in,
                // so this line is added.
                result = CheckValidAttendanceTimeViewPoint(TimeIn, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result > 0)
                {
                    message = message + "There is a clock in value directly before the desired clock in value.\r\n";
                }

                MyAction = TKACTION.ClockIn;
                MyDirection = TKDIRECTION.CheckBefore; 
                // Two-date CheckBefore/ClockIn returns the action of the earliest record strictly
                // between TimeIn and TimeOut. Records exactly at either end are left to the
                // duplicate checks. In the 09:00 to 17:00 example the earliest inner record is the
                // 12:00 clock out (0), so no line is added.
                result = CheckValidAttendanceTimeViewPoint(TimeIn, TimeOut, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockIn)
                {
                    message = message + "There is a clock in value directly after the desired clock in value.\r\n";
                }

                MyAction = TKACTION.ClockIn;
                // Exact-match lookup. It returns 1 only when a clock in for this operator already
                // sits at exactly TimeIn, excluded ids aside.
                result = CheckValidAttendanceTimeViewPoint(TimeIn, OPID, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockIn)
                {
                    message = message + "Duplicate clock in value exists.\r\n";
                }

                MyAction = TKACTION.ClockOut;
                MyDirection = TKDIRECTION.CheckBefore;
                // The same window with ClockOut returns the action of the latest record inside it,
                // and a 0 there adds this line. In the example, the 12:00 clock out is the latest
                // inner record, so the result carries this line as well as the first one.
                result = CheckValidAttendanceTimeViewPoint(TimeIn, TimeOut, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockOut)
                {
                    message = message + "There is a clock out value directly before the desired clock out value.\r\n";
                }

                MyAction = TKACTION.ClockOut;
                MyDirection = TKDIRECTION.CheckBefore;
                // Single-date CheckBefore with ClockOut looks the other way. It returns the action
                // of the earliest record strictly after TimeOut, so a 0 here means two clock outs
                // would follow each other.
                result = CheckValidAttendanceTimeViewPoint(TimeOut, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockOut)
                {
                    message = message + "There is a clock out value directly after the desired clock out value.\r\n";
                }

                MyAction = TKACTION.ClockOut;
                // Exact duplicate check for TimeOut. Only a 0 result can count, because the query
                // filters on tkaction equal to ClockOut.
                result = CheckValidAttendanceTimeViewPoint(TimeOut, OPID, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockOut)
                {
                    message = message + "Duplicate clock out value exists.\r\n";
                }
            }
            //could combine <=, <, >= with == but this is much cleaner. 
            else if (compareTimeInTimeOut == 0)
            {
                // Equal times make no database lookups and return just this line.
                message = message + "The date and time for clock in and clock out are the same.\r\n";
            }
            else if (compareTimeInTimeOut > 0)
            {
                // Reversed order, for example TimeIn 17:00 and TimeOut 09:00. The CheckAfter
                // variants swap min and max and reverse the window bounds, so the span between the
                // two times is searched as TimeOut < tkdate < TimeIn.
                int result;

                //when passing in back date to time in and time out, you need to check time in for time in dates and time out for time out dates.
                //current date can be adjusted, but if it's being checked adjust to the proper date, we need to base that date off the other ones.
                //if we have a backdate, the back date should be assumed to be the time in date, and the current date the the time out date.
                TKACTION MyAction = TKACTION.ClockIn;
                TKDIRECTION MyDirection = TKDIRECTION.CheckAfter;
                // Two-date CheckAfter/ClockIn returns the action of the latest record with TimeOut
                // < tkdate < TimeIn, and a result above 0 means it is a clock in. With TimeIn
                // 17:00, TimeOut 09:00 and a clock in at 13:00, that 13:00 record is found and the
                // line is added.
                result = CheckValidAttendanceTimeViewPoint(TimeIn, TimeOut, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result > 0)
                {
                    message = message + "There is a clock in value directly before the desired clock in value.\r\n";
                }

                MyAction = TKACTION.ClockIn;
                MyDirection = TKDIRECTION.CheckAfter;
                // Single-date CheckAfter/ClockIn returns the action of the earliest record
                // strictly after TimeIn.
                result = CheckValidAttendanceTimeViewPoint(TimeIn, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockIn)
                {
                    message = message + "There is a clock in value directly after the desired clock in value.\r\n";
                }

                MyAction = TKACTION.ClockIn;
                // Exact duplicate check at TimeIn, the same as in the forward branch.
                result = CheckValidAttendanceTimeViewPoint(TimeIn, OPID, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockIn)
                {
                    message = message + "Duplicate clock in value exists.\r\n";
                }

                MyAction = TKACTION.ClockOut;
                MyDirection = TKDIRECTION.CheckAfter;
                // Single-date CheckAfter/ClockOut returns the action of the latest record strictly
                // before TimeOut.
                result = CheckValidAttendanceTimeViewPoint(TimeOut, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockOut)
                {
                    message = message + "There is a clock out value directly before the desired clock out value.\r\n";
                }

                MyAction = TKACTION.ClockOut;
                MyDirection = TKDIRECTION.CheckAfter;
                // Two-date CheckAfter/ClockOut returns the action of the earliest record with
                // TimeOut < tkdate < TimeIn.
                result = CheckValidAttendanceTimeViewPoint(TimeIn, TimeOut, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockOut)
                {
                    message = message + "There is a clock out value directly after the desired clock out value.\r\n";
                }

                MyAction = TKACTION.ClockOut;
                // This lookup can only return 0 or -1. The -1 case below therefore runs whenever
                // no clock out exists at exactly TimeOut, so the CheckFirst lookup follows in
                // every reversed call that has no duplicate.
                result = CheckValidAttendanceTimeViewPoint(TimeOut, OPID, MyAction, ExcludedTKid1, ExcludedTKid2);
                if (result == (int)TKACTION.ClockOut)
                {
                    message = message + "Duplicate clock out value exists.\r\n";
                }
                else if (result == -1)
                {
                    //might go outside the bounds of a clock in and clock out, so that would mean something wrong with the timeclock records
                    //like no clockin
                    MyAction = TKACTION.ClockOut;
                    MyDirection = TKDIRECTION.CheckFirst;
                    // CheckFirst returns 1 if any clock in (tkaction=1) for the operator lies
                    // strictly before TimeOut, and -1 otherwise. The line is added only when no
                    // earlier clock in exists at all, excluded ids aside.
                    result = CheckValidAttendanceTimeViewPoint(TimeOut, OPID, MyDirection, MyAction, ExcludedTKid1, ExcludedTKid2);
                    if (result == -1)
                    {
                        message = message + "Must have a a clock in before clock out.\r\n";
                    }
                }
            }

            // The lines appear in check order, and callers can show the text as it stands.
            return message;
        }

        //returns the found tkaction, or -1 when there is no matching record
        private static int CheckValidAttendanceTimeViewPoint(DateTime MyDate, long OPID, TKACTION MyAction, long ExcludedTKid1, long ExcludedTKid2)
        {
            // Finds a record for the operator at exactly MyDate with the given action. Because the
            // action is part of the filter, only MyAction's own value or -1 can come back.
            int outcome = -1; //start at -1

            SqlConnection sqlConnection = new SqlConnection(Global.ConnectStr);
            SqlCommand checkValidTime = new SqlCommand();
            string SQLText = string.Empty;

            // The exclusion clause is chosen when either id is nonzero, while its parameters are
            // bound only when either is positive. Callers therefore pass 0 for no exclusion and
            // positive ids otherwise.
            if (ExcludedTKid1 == 0 && ExcludedTKid2 == 0)
            {
                SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=@MYDATE AND tkaction=@MYACTION";
            }
            else
            {
                SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=@MYDATE AND tkaction=@MYACTION AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2)";
            }

            checkValidTime.Connection = sqlConnection;
            checkValidTime.CommandText = SQLText;

            checkValidTime.Parameters.Add("@opid", SqlDbType.Int).Value = OPID;
            checkValidTime.Parameters.Add("@MYDATE", SqlDbType.DateTime).Value = MyDate;
            checkValidTime.Parameters.Add("@MYACTION", SqlDbType.Int).Value = MyAction;

            if (ExcludedTKid1 > 0 || ExcludedTKid2 > 0)
            {
                checkValidTime.Parameters.Add("@EXCLUDED1", SqlDbType.Int).Value = ExcludedTKid1;
                checkValidTime.Parameters.Add("@EXCLUDED2", SqlDbType.Int).Value = ExcludedTKid2;
            }

            checkValidTime.CommandTimeout = Global.SqlTimeout;
            try
            {
                sqlConnection.Open();
                // Each ExecuteScalar call runs the query again, so a found value costs three
                // executions. DBNull means a matching row whose tkaction is NULL and null means no
                // row; both give -1. Otherwise the first row's tkaction is converted to int.
                if (checkValidTime.ExecuteScalar() is DBNull)
                {
                    outcome = -1;
                }
                else if (checkValidTime.ExecuteScalar() == null)
                {                    
                    //null will be -1, as well (int datatype only executes -1) This is ok, since we only need
                    //textual outcomes for true or false(0 or 1). this is necessary because null in either case means
                    //the date is meant to be in the past or future as well.
                    outcome = -1;
                }
                else
                {
                    outcome = Convert.ToInt32(checkValidTime.ExecuteScalar());
                }
                sqlConnection.Close();
            }
            catch (Exception)
            {
                // The bare throw rethrows with the original stack trace, so database errors reach
                // CheckAttendanceTime's caller unchanged.
                throw;
            }
           
            return outcome;
        }

        //deals only with checking the clock in or clock out action. use when checking prior or future dates.
        private static int CheckValidAttendanceTimeViewPoint(DateTime MyDate, long OPID, TKDIRECTION MyDirection, TKACTION MyAction, long ExcludedTKid1, long ExcludedTKid2)
        {
            // Neighbour lookup. A min/max subquery picks the nearest timestamp and the outer query
            // returns the action stored there. With no neighbour the subquery yields NULL,
            // tkdate=NULL matches no row, and the result is -1. If several records share that
            // timestamp, ExecuteScalar gives the first row's action.
            int outcome = -1; //start at -1

            SqlConnection sqlConnection = new SqlConnection(Global.ConnectStr);
            SqlCommand checkValidTime = new SqlCommand();
            string SQLText = string.Empty;

            //a trace can return one row or none at all. If one row, it returns actual value, otherwise it returns nothing
            //the best way to do that is set up acceptable SQL WHERE criteria. Not sure if field is NOT NULL yet
            if (MyDirection == TKDIRECTION.CheckFirst)
            {
                if (ExcludedTKid1 == 0 && ExcludedTKid2 == 0)
                {
                    // CheckFirst ignores MyAction. The query returns 1 as soon as any clock in
                    // before MyDate exists, and otherwise returns no row.
                    SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate<@MYDATE AND tkaction=1";
                }
                else
                {
                    SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate<@MYDATE AND tkaction=1 AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2)";
                }
            }
            else
            {
                if (ExcludedTKid1 == 0 && ExcludedTKid2 == 0)
                {
                    // The mapping is as follows. CheckBefore with ClockIn and CheckAfter with
                    // ClockOut take the latest date strictly before MyDate. CheckBefore with
                    // ClockOut and CheckAfter with ClockIn take the earliest date strictly after
                    // it. ClockOut thus flips the direction the name suggests.
                    if (MyDirection == TKDIRECTION.CheckBefore)
                    {
                        if (MyAction == TKACTION.ClockIn)
                        {
                            SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select max(tkdate) from timeclock where tkopid=@opid and tkdate<@MYDATE)";
                        }
                        else
                        {
                            SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select min(tkdate) from timeclock where tkopid=@opid and tkdate>@MYDATE)";
                        }
                    }
                    else if (MyDirection == TKDIRECTION.CheckAfter)
                    {
                        if (MyAction == TKACTION.ClockIn)
                        {
                            SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select min(tkdate) from timeclock where tkopid=@opid and tkdate>@MYDATE)";
                        }
                        else
                        {
                            SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select max(tkdate) from timeclock where tkopid=@opid and tkdate<@MYDATE)";
                        }
                    }
                }
                else
                {
                    // In these exclusion variants only the subquery skips the excluded tkids. The
                    // neighbour timestamp is chosen without them, but the outer query matches
                    // every record of the operator at that timestamp.
                    if (MyDirection == TKDIRECTION.CheckBefore)
                    {
                        if (MyAction == TKACTION.ClockIn)
                        {
                            SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select max(tkdate) from timeclock where tkopid=@opid and tkdate<@MYDATE AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2))";
                        }
                        else
                        {
                            SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select min(tkdate) from timeclock where tkopid=@opid and tkdate>@MYDATE AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2))";
                        }
                    }
                    else if (MyDirection == TKDIRECTION.CheckAfter)
                    {
                        if (MyAction == TKACTION.ClockIn)
                        {
                            SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select min(tkdate) from timeclock where tkopid=@opid and tkdate>@MYDATE AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2))";
                        }
                        else
                        {
                            SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select max(tkdate) from timeclock where tkopid=@opid and tkdate<@MYDATE AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2))";
                        }
                    }
                }
            }

            checkValidTime.Connection = sqlConnection;
            checkValidTime.CommandText = SQLText;

            checkValidTime.Parameters.Add("@opid", SqlDbType.Int).Value = OPID;
            // No action parameter is bound here; the direction and action only shape the SQL text
            // chosen above.
            checkValidTime.Parameters.Add("@MYDATE", SqlDbType.DateTime).Value = MyDate;

            if (ExcludedTKid1 > 0 || ExcludedTKid2 > 0)
            {
                checkValidTime.Parameters.Add("@EXCLUDED1", SqlDbType.Int).Value = ExcludedTKid1;
                checkValidTime.Parameters.Add("@EXCLUDED2", SqlDbType.Int).Value = ExcludedTKid2;
            }

            checkValidTime.CommandTimeout = Global.SqlTimeout;
            try
            {
                sqlConnection.Open();
                // Same result mapping as the exact-match overload: no row or a NULL action gives
                // -1.
                if (checkValidTime.ExecuteScalar() is DBNull)
                {
                    outcome = -1;
                }
                else if (checkValidTime.ExecuteScalar() == null)
                {                    
                    //null will be -1, as well (int datatype only executes -1) This is ok, since we only need
                    //textual outcomes for true or false(0 or 1). this is necessary because null in either case means
                    //the date is meant to be in the past or future as well.
                    outcome = -1;
                }
                else
                {
                    outcome = Convert.ToInt32(checkValidTime.ExecuteScalar());
                }
                sqlConnection.Close();
            }
            catch (Exception)
            {
                throw;
            }
           
            return outcome;
        }

        //deals only with checking the clock in or clock out action for two dates. 
        //please note you need to pass in proper dates that will also help determine proper view point
        private static int CheckValidAttendanceTimeViewPoint(DateTime MyDate, DateTime MyDate2, long OPID, TKDIRECTION MyDirection, TKACTION MyAction, long ExcludedTKid1, long ExcludedTKid2)
        {
            // Window lookup with exclusive bounds. CheckBefore expects MyDate < MyDate2 and
            // CheckAfter expects MyDate > MyDate2; with the bounds the wrong way round the window
            // is empty and -1 comes back.
            int outcome = -1; //start at -1

            SqlConnection sqlConnection = new SqlConnection(Global.ConnectStr);
            SqlCommand checkValidTime = new SqlCommand();
            string SQLText = string.Empty;

            //a trace can return one row or none at all. If one row, it returns actual value, otherwise it returns nothing
            //the best way to do that is set up acceptable SQL WHERE criteria. Not sure if field is NOT NULL yet
            if (ExcludedTKid1 == 0 && ExcludedTKid2 == 0)
            {
                // CheckBefore with ClockIn takes the earliest record in the window and with
                // ClockOut the latest; CheckAfter with ClockIn takes the latest and with ClockOut
                // the earliest. Example: window 09:00 to 17:00 holding 10:00 in and 12:00 out
                // gives 1 for CheckBefore/ClockIn and 0 for CheckBefore/ClockOut.
                if (MyDirection == TKDIRECTION.CheckBefore)
                {
                    if (MyAction == TKACTION.ClockIn)
                    {
                        SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select min(tkdate) from timeclock where tkopid=@opid and (tkdate>@MYDATE and tkdate<@MYDATE2))";
                    }
                    else
                    {
                        SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select max(tkdate) from timeclock where tkopid=@opid and (tkdate>@MYDATE and tkdate<@MYDATE2))";
                    }
                }
                else if (MyDirection == TKDIRECTION.CheckAfter)
                {
                    if (MyAction == TKACTION.ClockIn)
                    {
                        SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select max(tkdate) from timeclock where tkopid=@opid and (tkdate<@MYDATE and tkdate>@MYDATE2))";
                    }
                    else
                    {
                        SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select min(tkdate) from timeclock where tkopid=@opid and (tkdate<@MYDATE and tkdate>@MYDATE2))";
                    }
                }
            }
            else
            {
                if (MyDirection == TKDIRECTION.CheckBefore)
                {
                    if (MyAction == TKACTION.ClockIn)
                    {
                        SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select min(tkdate) from timeclock where tkopid=@opid and (tkdate>@MYDATE and tkdate<@MYDATE2) AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2))";
                    }
                    else
                    {
                        SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select max(tkdate) from timeclock where tkopid=@opid and (tkdate>@MYDATE and tkdate<@MYDATE2) AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2))";
                    }
                }
                else if (MyDirection == TKDIRECTION.CheckAfter)
                {
                    if (MyAction == TKACTION.ClockIn)
                    {
                        SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select max(tkdate) from timeclock where tkopid=@opid and (tkdate<@MYDATE and tkdate>@MYDATE2) AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2))";
                    }
                    else
                    {
                        SQLText = "select tkaction from timeclock where tkopid=@opid and tkdate=(select min(tkdate) from timeclock where tkopid=@opid and (tkdate<@MYDATE and tkdate>@MYDATE2) AND (tkid<>@EXCLUDED1 AND tkid<>@EXCLUDED2))";
                    }
                }
            }

            checkValidTime.Connection = sqlConnection;
            checkValidTime.CommandText = SQLText;

            checkValidTime.Parameters.Add("@opid", SqlDbType.Int).Value = OPID;
            checkValidTime.Parameters.Add("@MYDATE", SqlDbType.DateTime).Value = MyDate;
            // Both bounds are strict in the SQL, so a record exactly at MyDate or MyDate2 is never
            // seen here. CheckAttendanceTime covers those instants with its exact-match calls.
            checkValidTime.Parameters.Add("@MYDATE2", SqlDbType.DateTime).Value = MyDate2;

            if (ExcludedTKid1 > 0 || ExcludedTKid2 > 0)
            {
                checkValidTime.Parameters.Add("@EXCLUDED1", SqlDbType.Int).Value = ExcludedTKid1;
                checkValidTime.Parameters.Add("@EXCLUDED2", SqlDbType.Int).Value = ExcludedTKid2;
            }

            checkValidTime.CommandTimeout = Global.SqlTimeout;
            try
            {
                sqlConnection.Open();
                if (checkValidTime.ExecuteScalar() is DBNull)
                {
                    outcome = -1;
                }
                else if (checkValidTime.ExecuteScalar() == null)
                {                    
                    //null will be -1, as well (int datatype only executes -1) This is ok, since we only need
                    //textual outcomes for true or false(0 or 1). this is necessary because null in either case means
                    //the date is meant to be in the past or future as well.
                    outcome = -1;
                }
                else
                {
                    outcome = Convert.ToInt32(checkValidTime.ExecuteScalar());
                }
                sqlConnection.Close();
            }
            catch (Exception)
            {
                throw;
            }
           
            return outcome;
        }

        #endregion
        #endregion

        #region Appointments
        /// <summary>
        /// Forwards firstDate to GetFutureAppointmentInfo on the "Appointment" endpoint and returns
        /// its string.
        /// </summary>
        public static string GetFutureAppointmentInfo(DateTime firstDate)
        {
            return CommManager<PresentationLayer.IAppointment>.Invoke(
                "Appointment",
                client => client.GetFutureAppointmentInfo(firstDate));
        }

        /// <summary>
        /// Forwards both dates to the service and returns its integer count.
        /// </summary>
        public static int GetGridAppointmentCount(DateTime firstDate, DateTime endDate)
        {
            return CommManager<PresentationLayer.IAppointment>.Invoke(
                "Appointment",
                client => client.GetGridAppointmentCount(firstDate, endDate));
        }
        #endregion

        #region Personnel

        /// <summary>
        /// Calls GetOperatorById with the id narrowed to int, so ids must fit in an int.
        /// </summary>
        public static string GetEmployeePersonalInfoPage(long operatorId)
        {
            return CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.GetOperatorById((int)operatorId));
        }

        public static void SaveEmployeePersonal(string firstName, string middleInitial, string lastName, string addr1, string city, string state, string zip, string homePhone,
                                                string cellPhone, string email, DateTime birthDate, string gender, string ssn, long operatorId)
        {
			// Sends every field to SaveOperator in parameter order. operatorId goes through as
			// long here, with no int narrowing.
			CommManager<PresentationLayer.IOperator>.Invoke(
			    "Operator",
			    client => client.SaveOperator(
					firstName,
					middleInitial,
					lastName,
					addr1,
					city,
					state,
					zip,
					homePhone,
					cellPhone,
					email,
					birthDate,
					gender,
					ssn,
	                operatorId));
        }


        /// <summary>
        /// Passes true and null to GetHrManagerOperators. The two active-list methods below pass
        /// false, and differ from each other only in sending null or "opName" as the second
        /// argument.
        /// </summary>
        public static string GetAllEmployees()
        {
            return CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.GetHrManagerOperators(true, null));            
        }

        /// <summary>
        /// Same call as GetAllEmployees with the flag set to false.
        /// </summary>
        public static string GetActiveEmployees()
        {
            return CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.GetHrManagerOperators(false, null));            
        }

        /// <summary>
        /// Same as GetActiveEmployees except that "opName" is passed as the second argument.
        /// </summary>
        public static string GetActiveEmployeesOrderByOpName()
        {
            return CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.GetHrManagerOperators(false, "opName"));
        }
        #endregion
        #region Employee compensation
        public static string GetEmployeeCompensationHistory(long operatorId)
        {
            // Returns the service's compensation history text for the operator id, narrowed to
            // int.
            return CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.GetCompensationHistory((int)operatorId));
        }

        public static void SaveEmployeeCompensation(decimal salary, decimal payRate, string payType, DateTime lastRaiseDate, long operatorId, decimal bonus)
        {
			// Sends the values to SaveOperatorCompensation only. It writes no history itself;
			// SaveEmployeeCompensationHistory sends the same values plus adminId to
			// SaveCompensationHistory.
			CommManager<PresentationLayer.IOperator>.Invoke(
            "Operator",
            client => client.SaveOperatorCompensation(
            salary,
            payRate,
            payType,
            lastRaiseDate,
            (int)operatorId,
            bonus));
        }

        public static void SaveEmployeeCompensationHistory(decimal salary, decimal payRate, string payType, DateTime lastRaiseDate, long operatorId, decimal bonus, int adminId)
        {
			// Same arguments as SaveEmployeeCompensation plus adminId, sent to the separate
			// SaveCompensationHistory call.
			CommManager<PresentationLayer.IOperator>.Invoke(
            "Operator",
            client => client.SaveCompensationHistory(
            salary,
            payRate,
            payType,
            lastRaiseDate,
            (int)operatorId,
            bonus,
            adminId));
        }

        #endregion
        #region Employee Emergency Information
        public static void SaveEmployeeEmergency(
            string contact, string relationship, string phone, string physician, string physicianPhone, string hospital, long operatorId)
        {
        	// Forwards the six contact fields and the narrowed id to SaveOperatorEmergency.
        	CommManager<PresentationLayer.IOperator>.Invoke(
        	    "Operator",
        	    client => client.SaveOperatorEmergency(
					contact,
					relationship,
					phone,
					physician,
					physicianPhone,
					hospital,
					(int)operatorId));
        }
        #endregion



        #region Employee Personal


        public static string GetActiveEmployeeCorrespondence(long operatorId)
        {
        	// The correspondence service returns compressed text, so it goes through
        	// Compression.Decompress before callers see it.
        	var result = CommManager<PresentationLayer.ICorrespondenceHistory>.Invoke(
				 "CorrespondenceHistory",
				 client => client.GetOperatorCorrespondence((int)operatorId));

        	return Compression.Decompress(result);
        }

        public static string GetEmployeeFamily(long operatorId)
        {
            // Returns the family text from GetOperatorFamily for the narrowed id.
            return CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.GetOperatorFamily((int)operatorId));
        }

        public static void SaveEmployeeFamily(
            string spouse, string spousePhone, string dependent1, string dependent2, string dependent3,
            string dependent4, string dependent5, long operatorId)
        {
        	// The spouse fields and exactly five dependent slots are forwarded in order; unused
        	// slots are passed as the caller gives them.
        	CommManager<PresentationLayer.IOperator>.Invoke(
        	    "Operator",
        	    client => client.SaveOperatorFamily(
					spouse,
					spousePhone,
					dependent1,
					dependent2,
					dependent3,
					dependent4,
					dependent5,
					(int)operatorId));
        }

        public static byte[] GetEmployeeImageBlob(long operatorId)
        {
            // Uses the IThumbnailPhoto interface under the "Operator" endpoint name, unlike the
            // other photo calls, which use IOperator.
            ThumbnailWrapper thumbnail = CommManager<PresentationLayer.IThumbnailPhoto>.Invoke(
                     "Operator",
                     client => client.GetOperatorPhoto((int)operatorId));

            // A missing photo gives null rather than an empty array, so callers must check for
            // null.
            if (thumbnail == null)
                return null;

            return thumbnail.ImageBytes;
        }

        public static void SaveEmployeeImage(byte[] imageBytes, long operatorId)
        {
			// Sends bytes already in memory. SaveEmployeeImageBlob does the same after reading
			// them from a file path.
			CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.SetOperatorPhoto((int)operatorId, imageBytes));
        }

        public static void SaveEmployeeImageBlob(string imageName, long operatorId)
        {
			// The file is read completely before the service call, so a missing or unreadable file
			// throws here and nothing is sent.
			byte[] photo = GetPhotoBlob(imageName);
				
			CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.SetOperatorPhoto((int)operatorId, photo));
        }

        private static byte[] GetPhotoBlob(string imageName)
        {
            // Opens the file read-only, and FileMode.Open throws if the path does not exist.
            FileStream fs = new FileStream(imageName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            // Reads the whole file in one call, using its length narrowed to int as the byte
            // count.
            byte[] photoBlob = br.ReadBytes((int)fs.Length);
            br.Close();
            fs.Close();

            return photoBlob;
        }



        public static List<TimeCategory> GetTimeCategories()
        {
            // Returns Data.TimeCategories directly; GetTCCategory searches this same list.
            return Data.TimeCategories;
        }

        /// <summary>
        /// The description of the default time clock category, or an empty string when no category
        /// is marked as the default.
        /// </summary>
        public static string GetTCCategory()
        {
            // Find returns the first category flagged IsDefault in list order, so if several are
            // flagged, the earliest one wins.
            TimeCategory defaultCategory = GetTimeCategories().Find(category => category.IsDefault);
            return defaultCategory == null ? string.Empty : defaultCategory.Description;
        }

        public static int GetTCCategoryID(string catname)
        {
            int tcid = 0;
            SqlCommand com;
            SqlDataReader read;

            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            conn.Open();
            // Direct SQL, not a service call. It takes TCid from the first row whose tcDescr
            // equals catname and leaves tcid at 0 when no row matches. AddWithValue infers the
            // parameter type from the string.
            com = new SqlCommand("SELECT TCid FROM Timeclockcategory WHERE tcDescr=@CATNAME", conn);
            com.Parameters.AddWithValue("@CATNAME", catname);
            read = com.ExecuteReader();
            if (read.Read())
            {
                tcid = System.Convert.ToInt32(read[0]);
            }

            read.Close();
            conn.Close();

            return tcid;
        }
        #endregion

        #region Employee Notepad
        public static void SaveNotepadCaptionEditor(string Tab1, string Tab2, string Tab3, string Tab4, string Tab5, int TabColor1, int TabColor2, int TabColor3, int TabColor4, int TabColor5)
        {
            SqlConnection SQLConn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            // The UPDATE has no WHERE clause, so every row in SYSTEMInfo receives the same five
            // captions and five colours.
            string SQLText = "UPDATE SYSTEMInfo Set syOpNotepadTabCaption1=@SYOPNOTEPADTABCAPTION1, syOpNotepadTabCaption2=@SYOPNOTEPADTABCAPTION2, syOpNotepadTabCaption3=@SYOPNOTEPADTABCAPTION3, syOpNotepadTabCaption4=@SYOPNOTEPADTABCAPTION4, syOpNotepadTabCaption5=@SYOPNOTEPADTABCAPTION5, syOpNotepadTabColor1=@SYOPNOTEPADTABCOLOR1, syOpNotepadTabColor2=@SYOPNOTEPADTABCOLOR2, syOpNotepadTabColor3=@SYOPNOTEPADTABCOLOR3, syOpNotepadTabColor4=@SYOPNOTEPADTABCOLOR4, syOpNotepadTabColor5=@SYOPNOTEPADTABCOLOR5";

            cmd.Connection = SQLConn;
            cmd.CommandText = SQLText;
            
            // Captions are bound as VarChar and colours as Int.
            cmd.Parameters.Add("@SYOPNOTEPADTABCAPTION1", SqlDbType.VarChar).Value = Tab1;
            cmd.Parameters.Add("@SYOPNOTEPADTABCAPTION2", SqlDbType.VarChar).Value = Tab2;
            cmd.Parameters.Add("@SYOPNOTEPADTABCAPTION3", SqlDbType.VarChar).Value = Tab3;
            cmd.Parameters.Add("@SYOPNOTEPADTABCAPTION4", SqlDbType.VarChar).Value = Tab4;
            cmd.Parameters.Add("@SYOPNOTEPADTABCAPTION5", SqlDbType.VarChar).Value = Tab5;
            cmd.Parameters.Add("@SYOPNOTEPADTABCOLOR1", SqlDbType.Int).Value = TabColor1;
            cmd.Parameters.Add("@SYOPNOTEPADTABCOLOR2", SqlDbType.Int).Value = TabColor2;
            cmd.Parameters.Add("@SYOPNOTEPADTABCOLOR3", SqlDbType.Int).Value = TabColor3;
            cmd.Parameters.Add("@SYOPNOTEPADTABCOLOR4", SqlDbType.Int).Value = TabColor4;
            cmd.Parameters.Add("@SYOPNOTEPADTABCOLOR5", SqlDbType.Int).Value = TabColor5;

            try
            {
                SQLConn.Open();
                cmd.ExecuteNonQuery();
                SQLConn.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Private helper, since no modifier is given. It runs three steps in order: insert a blank
        /// Notepad row, take the largest noid as its id, and write that id into the operator's
        /// opNOid.
        /// </summary>
        static long CreateEmployeeNotepad(long opid)
        {
            long NOID = 0;

            // The noid = 0 query supplies the table schema for the DataSet, and SqlCommandBuilder
            // derives the INSERT from this SELECT. Fill and Update open and close the connection
            // themselves when it is closed.
            string SQLText = "SELECT * FROM Notepad where noid = 0";
            SqlConnection c = new SqlConnection(Global.ConnectStr);
            SqlDataAdapter da = new SqlDataAdapter(SQLText, c);
            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            DataSet ds = new DataSet();
            da.Fill(ds, "Notepad");
            DataRow newRow = ds.Tables["Notepad"].NewRow();
            // The new row carries only default or DBNull values, so Notepad's columns must accept
            // an otherwise empty row.
            ds.Tables["Notepad"].Rows.Add(newRow);
            da.Update(ds, "Notepad");

            // The id of the row just inserted is taken as the largest noid in Notepad after the
            // insert.
            SQLText = "SELECT MAX(noid) FROM Notepad";
            // The explicit Open is needed because ExecuteReader, unlike the adapter calls,
            // requires an open connection.
            c.Open();

            SqlCommand command = c.CreateCommand();
            command.CommandText = SQLText;

            SqlDataReader read = command.ExecuteReader();
            read.Read();
            // The value is converted to int and then widened into the long result.
            NOID = System.Convert.ToInt32(read[0]);
            c.Close();

            //Set the noid for the opid
            SQLText = "SELECT opNOid, opid FROM Operator WHERE opid = @OPID";
            c.Open();
            SqlCommand selectOperator = new SqlCommand(SQLText, c);
            selectOperator.Parameters.Add("@OPID", SqlDbType.Int).Value = opid;
            // SqlCommandBuilder needs a key column in the SELECT to generate the UPDATE, which is
            // why opid is selected alongside opNOid.
            da = new SqlDataAdapter(selectOperator);
            cb = new SqlCommandBuilder(da);
            ds = new DataSet();
            da.Fill(ds, "Operator");
            // Rows[0] throws if no operator has this opid, and by then the Notepad row has already
            // been inserted.
            ds.Tables["Operator"].Rows[0]["opNOid"] = NOID;
            da.Update(ds, "Operator");
            c.Close();

            return NOID;
        }
        #endregion

        #region Office Hours

        public static void SaveEmployeeOffice(string number, string abbr, int inactive, DateTime startDate, DateTime endDate, string title,
                                              long operatorId)
        {
            // Forwards the office fields, including the int inactive flag and both dates, to
            // SaveOperatorOfficeInfo.
            CommManager<PresentationLayer.IOperator>.Invoke(
                "Operator",
                client => client.SaveOperatorOfficeInfo(                    
                    number,
                    abbr,
                    inactive,
                    startDate,
                    endDate,
                    title,                   
                    (int)operatorId));             
        }
        #endregion

        #region Employee Document
        public static byte[] GetCHDoc(long chdaid)
        {
            SqlConnection SQLConn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            // The daDoc is not null filter means ExecuteScalar returns either bytes or null (no
            // row), never DBNull. The cast below therefore yields null, not an
            // InvalidCastException, when there is no document.
            string SQLText = "SELECT daDoc FROM DocumentArchive WHERE daid=@chdaid and daDoc is not null";

            cmd.Connection = SQLConn;
            cmd.CommandText = SQLText;
            cmd.Parameters.Add("@chdaid", SqlDbType.Int).Value = chdaid;

            cmd.CommandTimeout = Global.SqlTimeout;
            SQLConn.Open();
            var photoBlob = (byte[])cmd.ExecuteScalar();
            SQLConn.Close();
            return photoBlob;
        }


        public static void SaveEmployeeDocumentArchive(int Inactive, long opid, long epid)
        {
            SqlConnection SQLConn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            // Only rows with chBase equal to 8 and chBaseid equal to @EPID are touched. The final
            // condition compares two columns of each row, opid and chOPid; the @OPID parameter is
            // written only into chOPidChange.
            string SQLText = "UPDATE CorrespondenceHistory SET chInactive=@INACTIVE, chOPidChange=@OPID WHERE chBaseid=@EPID AND chBase=8 AND opid=chOPid  ";

            cmd.Connection = SQLConn;
            cmd.CommandText = SQLText;
            cmd.Parameters.Add("@OPID", SqlDbType.Int).Value = opid;
            cmd.Parameters.Add("@INACTIVE", SqlDbType.Int).Value = Inactive;
            cmd.Parameters.Add("@EPID", SqlDbType.Int).Value = epid;

            try
            {
                SQLConn.Open();
                cmd.ExecuteNonQuery();
                SQLConn.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Employee Checklist
        //return the recently created ID
        public static int InsertChecklistName(string Name, long OPID)
        {
            // Calls SaveChecklistName with Active 0 and id -1, where UpdateChecklistName passes
            // the real Active and CNID. The service's int result is returned.
            return CommManager<PresentationLayer.IOperator>.Invoke(
				   "Operator",
                   client => client.SaveChecklistName(
    				Name,                    
                    0,
                    -1));
        }

        //this will return the id
        public static int InsertChecklistQuestion(string Question, long CNID)
        {
        	// Like InsertChecklistName, it sends Active 0 and question id -1, with CNID narrowed
        	// to int, and returns the service's int.
        	return CommManager<PresentationLayer.IOperator>.Invoke(
        	    "Operator",
        	    client => client.SaveChecklistQuestion(
        	        Question,
					0,
					(int)CNID,
					-1));
        }

        public static void UpdateChecklistName(string Name, int Active, long OPID, long CNID)
        {
        	// Same service call as InsertChecklistName, but with the caller's Active value and
        	// CNID narrowed to int.
        	CommManager<PresentationLayer.IOperator>.Invoke(
        	    "Operator",
        	    client => client.SaveChecklistName(
        	        Name,
					Active,
					(int)CNID));
        }

        public static void UpdateChecklistQuestion(string Question, int Active, long CNID, long CQID)
        {
			// Same service call as InsertChecklistQuestion, with the caller's Active value and
			// both ids narrowed to int.
			CommManager<PresentationLayer.IOperator>.Invoke(
        	    "Operator",
        	    client => client.SaveChecklistQuestion(
					Question,
					Active,
					(int)CNID,
					(int)CQID));
        }

        public static void RemoveChecklistName(long CNID)
        {
        	// Deletes the checklist name through the service, using the id narrowed to int.
        	CommManager<PresentationLayer.IOperator>.Invoke(
        	    "Operator",
        	    client => client.DeleteChecklistName((int) CNID));
        }

        public static void RemoveQuestion(long CQID)
        {
			// Deletes the checklist question through the service, using the id narrowed to int.
			CommManager<PresentationLayer.IOperator>.Invoke(
        	    "Operator",
        	    client => client.DeleteChecklistQuestion((int) CQID));
        }
        #endregion

        #region Office Calendar
        public static int SaveOfficeAppointment(int operatorId, int officeCalendarId, int requestCategoryId, int status, DateTime startDate,
            DateTime endDate, bool isAllDay, string message, string subject, string timerMarker)
        {
            // Forwards every appointment field to the OfficeCalendar service and returns its int
            // result.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.SaveOfficeAppointment(
                        operatorId,
                        officeCalendarId,
                        requestCategoryId,
                        status,
                        startDate,
                        endDate,
                        isAllDay,
                        message,
                        subject,
                        timerMarker));
        }

        public static void SaveOfficeCalendarSetup(
               bool isInsert, bool isWorkWeekSunday, bool isWorkWeekMonday, bool isWorkWeekTuesday, bool isWorkWeekWednesday, 
               bool isWorkWeekThursday, bool isWorkWeekFriday, bool isWorkWeekSaturday, int firstDayOfWeek,
                DateTime workWeekStartTime, DateTime workWeekEndTime)
        {
            // The isInsert flag goes to the service together with the seven work-day flags, the
            // first day of the week and both work-week times.
            CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.SaveOfficeCalendarSetup(
					                                    isInsert,
                                                        isWorkWeekSunday,
                                                        isWorkWeekMonday,
                                                        isWorkWeekTuesday,
                                                        isWorkWeekWednesday,
                                                        isWorkWeekThursday,
                                                        isWorkWeekFriday,
                                                        isWorkWeekSaturday,
                                                        firstDayOfWeek,
                                                        workWeekStartTime,
                                                        workWeekEndTime));
        }



        public static string GetAllRequestTimeOffCategories()
        {
            // Makes the same GetRequestTimeOffCategories call as GetRequestTimeOffCategory, so
            // both return the same text.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.GetRequestTimeOffCategories());
        }

        public static string GetRequestTimeOffCategory()
        {
            // Identical to GetAllRequestTimeOffCategories.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.GetRequestTimeOffCategories());
        }

        public static string GetOfficeAppointmentStatus()
        {
            // Returns the status text from GetOfficeAppointmentStatus.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.GetOfficeAppointmentStatus());
        }

        public static string GetOfficeCalendarRequestInfo()
        {
            // Takes no arguments; GetAppointmentRequestInfo below is the per-appointment variant.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.GetOfficeCalendarRequestInfo());
        }

        public static string GetAppointmentRequestInfo(long officeCalendarId)
        {
            // Narrows the calendar id to int and returns the service's request text for that
            // appointment.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                "OfficeCalendar",
                client => client.GetAppointmentRequestInfo((int)officeCalendarId));
        }

        public static string GetOfficeCalendarAppointments()
        {
            // Returns the service text for all office calendar appointments.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                "OfficeCalendar",
                client => client.GetOfficeCalendarAppointments());
        }

        public static string GetOfficeWorkDaysSetupInfo()
        {
            // Reads the setup that SaveOfficeCalendarSetup writes, through GetOfficeCalendarSetup.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                "OfficeCalendar",
                client => client.GetOfficeCalendarSetup());
        }


        public static void UpdateOfficeCalendarRequestInfo(long officeCalendarId, int status, long OPID, DateTime DecisionDate)
        {
            // Sends the appointment id, narrowed to int, and the status to
            // UpdateOfficeAppointmentStatus.
            CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                       "OfficeCalendar",
                       client => client.UpdateOfficeAppointmentStatus((int)officeCalendarId, status));
        }

        public static void UpdateDragDropAppointment(long OCID, DateTime newStartTime, DateTime newEndTime)
        {
            // Sends the moved appointment's id, narrowed to int, with its new start and end times.
            CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                     "OfficeCalendar",
                     client => client.UpdateOfficeAppointment((int) OCID, newStartTime, newEndTime));
        }

        public static int SaveRequestTimeOffCategory(
                       int timeOffCategoryId, 
                       string description, 
                       string color, 
                       bool isInactive)
        {
            // Forwards the category id, description, colour text and inactive flag, and returns
            // the service's int.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                "OfficeCalendar",
                client => client.SaveRequestTimeOffCategory(
                                                timeOffCategoryId,
                                                description,
                                                color,
                                                isInactive));
        }

        public static void SaveAppointmentRecurrrence(long officeCalendarId, string apptRangeLimitType, DateTime apptRangeEndDate, DateTime apptRangeStartDate, DateTime recurEndDate,
            int? rangeInterval, string recurrenceType, string dayOfWeekString, int? interval, int? monthlyDateInterval, string monthlySequenceType,
            String relativeDayOfWeek, int? yearlyDateInterval, int? selectedMonthNumber)
        {
            // The nullable ints are forwarded as they are, so a null interval reaches the service
            // as null. The calendar id is narrowed to int.
            CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.SaveAppointmentRecurrence((int)officeCalendarId,
                                                            apptRangeLimitType,
                                                            apptRangeEndDate,
                                                            apptRangeStartDate,
                                                            recurEndDate,
                                                            rangeInterval,
                                                            recurrenceType,
                                                            dayOfWeekString,
                                                            interval,
                                                            monthlyDateInterval,
                                                            monthlySequenceType,
                                                            relativeDayOfWeek,
                                                            yearlyDateInterval,
                                                            selectedMonthNumber));
        }

        public static void InsertOfficeCalendarRecurrenceSkippedDate(long officeCalendarId, DateTime skippedDate)
        {
            // Records one skipped occurrence date for the recurring appointment.
            CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.InsertAppointmentRecurrenceSkippedDate((int)officeCalendarId, skippedDate));            
        }

        public static string GetOfficeCalendarRecurrenceSkippedDates(long OCID)
        {
            // Returns the service text listing skipped dates for the narrowed id.
            return CommManager<PresentationLayer.IOfficeCalendar>.Invoke(
                    "OfficeCalendar",
                    client => client.GetAppointmentRecurrenceSkippedDates((int)OCID));
        }
        #endregion

        #region Company Documents
        //check if it exist
        public static int CheckIfChecklistAnswerExist(int Answer, long CQID, long EMID, long OPID)
        {
            // Calls SaveChecklistAnswer with Answer and the two ids narrowed to int, and returns
            // its int result.
            return CommManager<PresentationLayer.IOperator>.Invoke(
                   "Operator",
                   client => client.SaveChecklistAnswer(
                        Answer,
                        (int)CQID,
                        (int)EMID));
        }
        #endregion
    }
}
