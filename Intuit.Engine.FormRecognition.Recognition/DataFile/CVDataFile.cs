using System.Security.Cryptography;
using Intuit.Engine.FormRecognition.Recognition.Parse;

using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.Recognition.DataFile
{
}
