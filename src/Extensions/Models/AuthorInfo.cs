/*
 * Observable holder for an author's name, marked for data-contract serialization.
 */
using SharedResources;
using System.Runtime.Serialization;

namespace Launcher.Extensions.Models
{
    public class AuthorInfo : ObservableObject
    {
        [DataMember]
        public string Name
        {
            get; 
            set;
        }
    }
}
