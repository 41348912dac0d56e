/*
 * Prize shown to a patient, with affordability, points still needed and stock state reported
 * through inherited change notifications. Image is loaded lazily: reading it while empty queues
 * LoadImage on the thread pool and returns null, and LoadImage fetches the bytes through
 * DataAdpater, stores them and raises an Image change so bound readers fetch the loaded bytes. A
 * DataAdpater must be set before any load can succeed, which is why setting it also announces an
 * Image change.
 */
using System.Linq.Expressions;
using System.Threading;

using Dorvolor.DataTypes.Interfaces;


namespace Dorvolor.DataTypes.DataClasses
{
    public class PrizeSelectorPrize : PropertyNotifyBase
    {
        private readonly object _loadImageLock = new object();

        private int _additionalPointsNeeded;
        private bool _canPatientAfford;
        private IPatientRewardSetupDataAdapter _dataAdpater;
        private byte[] _image;
        private bool _isOutOfStock;

        public int AdditionalPointsNeeded
        {
            get { return _additionalPointsNeeded; }
            set
            {
                _additionalPointsNeeded = value;
                OnPropertyChanged(() => AdditionalPointsNeeded);
            }
        }
        public bool CanPatientAfford
        {
            get { return _canPatientAfford; }
            set
            {
                _canPatientAfford = value;
                OnPropertyChanged(() => CanPatientAfford);
            }
        }
        public int Cost { get; set; }
        public IPatientRewardSetupDataAdapter DataAdpater
        {
            get { return _dataAdpater; }
            set
            {
                _dataAdpater = value;
                OnPropertyChanged(() => DataAdpater);
                // Reporting Image here makes listeners re-read it, and that read queues the load
                // that the missing adapter had blocked.
                OnPropertyChanged(() => Image);
            }
        }
        public string Description { get; set; }
        public int Id { get; set; }
        public byte[] Image
        {
            get
            {
                // Every read while empty queues another work item; LoadImage drops the extras with
                // its own checks.
                if (_image == null)
                    ThreadPool.QueueUserWorkItem(LoadImage);
                return _image;
            }
        }
        public bool IsOutOfStock
        {
            get { return _isOutOfStock; }
            set
            {
                _isOutOfStock = value;
                OnPropertyChanged(() => IsOutOfStock);
            }
        }
        public string Name { get; set; }

        private void LoadImage(object state)
        {
            // Quick check without the lock skips work when an earlier queued item already loaded
            // the image.
            if (_image != null) return;
            lock (_loadImageLock)
            {
                // Re-checked under the lock so concurrent work items load only once; with no
                // adapter nothing is stored, so a later read retries, as it also does if
                // LoadPrizeImage returns null.
                if (_image != null || DataAdpater == null) return;

                _image = DataAdpater.LoadPrizeImage(Id);
                OnPropertyChanged(() => Image);
            }
        }
    }
}
