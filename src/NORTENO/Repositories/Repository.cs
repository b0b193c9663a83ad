/*
 * Exposes one shared instance of each of nine repositories through static properties typed as
 * their interfaces. Each instance is created on the first read of its property, not when the class
 * loads. Every later read returns that same object, so all callers share whatever state a
 * repository holds.
 */
using System;
using NORTENO.Repositories.Class;


namespace NORTENO.Repositories
{
    public static class Repository
    {
        /// <summary>
        /// The parameterless Lazy constructor builds the value with the type's public parameterless
        /// constructor in thread-safe mode, so concurrent first reads still create only one
        /// instance.
        /// </summary>
        private static readonly Lazy<AppRepository> _appRepository = new Lazy<AppRepository>();
        private static readonly Lazy<BarcodeRepository> _barcodeRepository = new Lazy<BarcodeRepository>();
        private static readonly Lazy<CcmsRepository> _ccmsRepository = new Lazy<CcmsRepository>();
        private static readonly Lazy<ChatRepository> _chatRepository = new Lazy<ChatRepository>();
        private static readonly Lazy<DbCallsRepository> _dbCallsRepository = new Lazy<DbCallsRepository>();
        private static readonly Lazy<DialogRepository> _dialogRepository = new Lazy<DialogRepository>();
        private static readonly Lazy<FileRepository> _fileRepository = new Lazy<FileRepository>();
        private static readonly Lazy<FormRepository> _formRepository = new Lazy<FormRepository>();
        private static readonly Lazy<NotificationRepository> _notificationRepository = new Lazy<NotificationRepository>();

        /// <summary>
        /// Each property hands out the concrete repository as its interface, so callers reach only
        /// the interface's members.
        /// </summary>
        public static IAppRepository App => _appRepository.Value;
        public static INotificationRepository Notification => _notificationRepository.Value;
        public static IDbCallsRepository DBCalls => _dbCallsRepository.Value;
        public static IDialogRepository Dialog => _dialogRepository.Value;
        public static IBarcodeRepository Barcode => _barcodeRepository.Value;
        public static ICcmsRepository CCMS => _ccmsRepository.Value;
        public static IFormRepository Form => _formRepository.Value;
        public static IFileRepository File => _fileRepository.Value;
        public static IChatRepository Chat => _chatRepository.Value;
    }
}
