// Stand-in for the outside licence client license_library.standard (see Main.cs).
using System;

namespace license_library.standard.Models.Exceptions
{
    public class UsuarioSenhaInvalidoException : Exception
    {
    }
}
