// Stand-in for BlazorWebView's _framework/blazor.webview.js: starts Blazor Server and adds the web view's
// root components to the elements their selectors name.
(() => {
    const rootComponents = /*ROOT_COMPONENTS*/[];
    const script = document.createElement('script');
    script.src = '_framework/blazor.server.js';
    script.setAttribute('autostart', 'false');
    script.onload = async () => {
        await Blazor.start();
        for (const root of rootComponents) {
            const element = document.querySelector(root.selector);
            element.replaceChildren();
            await Blazor.rootComponents.add(element, root.identifier, {});
        }
    };
    document.body.appendChild(script);
})();
