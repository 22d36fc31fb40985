namespace Launcher.Steam.Messages
{
    /// <summary>
    /// Internal message.
    /// </summary>
    /// <remarks>
    /// Couldn't make UgcItemStateChangedEventArgs inherit from SteamReplyMessage.
    /// </remarks>
    public class UgcItemStatusChangedMessage : SteamReplyMessage<UgcItemStateChangedEventArgs>
    {
        /// <summary>Initializes a new instance of the <see cref="UgcItemStatusChangedMessage"/> class. </summary>
        /// <param name="args">The arguments.</param>
        public UgcItemStatusChangedMessage(UgcItemStateChangedEventArgs args) : base(args)
        { }
    }

    /// <summary>
    /// Internal message
    /// </summary>
    public class WorkshopItemSubscribedMessage : SteamReplyMessage<SteamLayerWrap.SubscribeArgs>
    {
        /// <summary>Initializes a new instance of the <see cref="WorkshopItemSubscribedMessage"/> class. </summary>
        /// <param name="args">The arguments.</param>
        public WorkshopItemSubscribedMessage(SteamLayerWrap.SubscribeArgs args) : base(args)
        {
        }
    }
    /// <summary>
    /// Internal message.
    /// </summary>
    public class WorkshopItemSubscriptionFailedMessage : SteamReplyMessage<SteamLayerWrap.PublishedFailedArgs>
    {
        /// <summary>Initializes a new instance of the <see cref="WorkshopItemSubscriptionFailedMessage"/> class. </summary>
        /// <param name="args">The arguments.</param>
        public WorkshopItemSubscriptionFailedMessage(SteamLayerWrap.PublishedFailedArgs args) : base(args)
        {
        }
    }
    /// <summary>
    /// Internal message.
    /// </summary>
    public class WorkshopItemUnsubscribedMessage : SteamReplyMessage<SteamLayerWrap.SubscribeArgs>
    {
        /// <summary>Initializes a new instance of the <see cref="WorkshopItemUnsubscribedMessage"/> class. </summary>
        /// <param name="args">The arguments.</param>
        public WorkshopItemUnsubscribedMessage(SteamLayerWrap.SubscribeArgs args) : base(args)
        {
        }
    }
    /// <summary>
    /// Internal message.
    /// </summary>
    public class WorkshopItemUnsubscriptionFailedMessage : SteamReplyMessage<SteamLayerWrap.PublishedFailedArgs>
    {
        /// <summary>Initializes a new instance of the <see cref="WorkshopItemUnsubscriptionFailedMessage"/> class. </summary>
        /// <param name="args">The arguments.</param>
        public WorkshopItemUnsubscriptionFailedMessage(SteamLayerWrap.PublishedFailedArgs args) : base(args)
        {
        }
    }
}
