using System.Security.Cryptography;
using Intuit.Engine.FormRecognition.Recognition.Parse;

using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRCore;
using Intuit.Engine.FormRecognition.OCRSettings;

namespace Intuit.Engine.FormRecognition.Recognition.DataFile
{
}
