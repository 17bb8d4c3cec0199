/*
 * An advert that reports itself through Appeared when shown and can be closed.
 */
using System;

public interface IAdvertisment
{
	event Action<IAdvertisment> Appeared;
	void Close();
}
