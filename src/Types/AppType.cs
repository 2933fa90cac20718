/*
 * Enumerates two application kinds; the first has underlying value 0.
 */
namespace JalriRen.Types {
    internal enum AppType {
        NorritroChecker,
        NorritroSpider
    }
}
