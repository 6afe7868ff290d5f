/*
 * Plain data holder with a Guid and two string values.
 */
using System;

namespace GalteNo.Services.Implementations
{
    public class PdaResult
    {
        public Guid HEID { get; set; }

        public string HECODE { get; set; }

        public string HENAME { get; set; }
    }
}
