/*
 * An advert that reports itself through Appeared when shown and through Closed when it closes,
 * and can be closed.
 */
using System;

public interface IAdvertisment
{
	event Action<IAdvertisment> Appeared;
	event Action<IAdvertisment> Closed;
	void Close();
}
