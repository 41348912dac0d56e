/*
 * Declares an empty internal ServiceContract class in the client namespace; it has no members.
 */
namespace Dorvolor.Client
{
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Dorvolor.DataTypes;
    using Dorvolor.Server;
    using Dorvolor.Server.PresentationLayer;
    using Microsoft.CSharp;

    internal class ServiceContract
    {
    }
}
