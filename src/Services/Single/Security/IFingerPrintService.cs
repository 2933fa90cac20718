/*
 * Declares an initialisable source of two hardware identifier strings.
 */
namespace JalriRen.Services.Single.Security {
    internal interface IFingerPrintService {
        void Initialize();
        string HWID { get; }
        string StampHWID { get; }
    }
}
