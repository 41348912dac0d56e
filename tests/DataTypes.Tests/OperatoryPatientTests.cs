using System.Collections.Generic;
using System.Linq;
using Dorvolor.DataTypes.DataClasses;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class OperatoryPatientTests
    {
        private static OperatoryPatient Waiting(int patientId, int queueNumber, int orthodontistId = 1)
        {
            return new OperatoryPatient
            {
                PatientId = patientId,
                IsDrNeeded = true,
                DrQueueNumber = queueNumber,
                Office = new GenericDbItem { Id = 1 },
                Orthodontist = new GenericDbItem { Id = orthodontistId }
            };
        }

        [Fact]
        public void InsertsNormalRequestsAtTheEndAndPriorityBehindTheFirstPriority()
        {
            var first = Waiting(1, 2);
            var second = Waiting(2, 5);
            var queue = new List<OperatoryPatient> { first, second };

            // The requesting patient is already in the list, as on the operatory screen.
            var normal = Waiting(3, 0);
            queue.Add(normal);
            OperatoryPatient.InsertIntoQueue(normal, queue, true);
            var urgent = Waiting(4, 0);
            urgent.DrNeededPriority = 1;
            queue.Add(urgent);
            OperatoryPatient.InsertIntoQueue(urgent, queue, true);
            var secondUrgent = Waiting(5, 0);
            secondUrgent.DrNeededPriority = 1;
            queue.Add(secondUrgent);
            OperatoryPatient.InsertIntoQueue(secondUrgent, queue, true);

            Assert.Equal(new[] { 4, 5, 1, 2, 3 }, queue.OrderBy(p => p.DrQueueNumber).Select(p => p.PatientId));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, queue.OrderBy(p => p.DrQueueNumber).Select(p => p.DrQueueNumber));
        }

        [Fact]
        public void SingleQueueNumbersEachOfficeOnItsOwn()
        {
            var otherOffice = Waiting(3, 1);
            otherOffice.Office = new GenericDbItem { Id = 2 };
            var requesting = Waiting(4, 0);
            requesting.Office = new GenericDbItem { Id = 2 };
            var queue = new List<OperatoryPatient> { Waiting(1, 1), Waiting(2, 2), otherOffice, requesting };

            OperatoryPatient.InsertIntoQueue(requesting, queue, true);

            Assert.Equal(new[] { 1, 2, 1, 2 }, queue.Select(p => p.DrQueueNumber));
        }

        [Fact]
        public void SeparateQueuesPerOrthodontistMarkTheFirstOnTheWay()
        {
            var queue = new List<OperatoryPatient> { Waiting(1, 4, 1), Waiting(2, 9, 1), Waiting(3, 7, 2) };
            var busy = Waiting(4, 0, 2);
            busy.IsDrNeeded = false;
            busy.IsDrHere = true;
            queue.Add(busy);

            OperatoryPatient.ValidateQueueNumbers(queue, false);

            Assert.Equal(new[] { 1, 2, 1, 0 }, queue.Select(p => p.DrQueueNumber));
            Assert.Equal(new[] { true, false, false, false }, queue.Select(p => p.IsDrOnWay));
        }
    }
}
