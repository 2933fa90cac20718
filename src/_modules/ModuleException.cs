/*
 * Serializable exception that carries only a message.
 */
using System;

namespace JalriRen._modules
{
    [Serializable]
    internal sealed class ModuleException : Exception
    {
        public ModuleException(string message) : base(message)
        {
        }
    }
}
